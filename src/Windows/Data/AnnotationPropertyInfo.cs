namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The annotation combos: text, dimension, multileader and table styles, text heights and dimension layers.
    /// </summary>
    public class AnnotationPropertyInfo : PropertyInfoBase
    {
        public DataItemCollection CreateCollection(string id)
        {
            return CreateDocCollection(id);
        }
    }
}

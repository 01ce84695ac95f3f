namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The view combos: named views, UCSs, visual styles and viewports.
    /// </summary>
    public class ViewPropertyInfo : PropertyInfoBase
    {
        public DataItemCollection CreateCollection(string id)
        {
            return CreateDocCollection(id);
        }
    }
}

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The text editor tab's combos: the fonts.
    /// </summary>
    public class MtextPropertyInfo : PropertyInfoBase
    {
        public DataItemCollection CreateCollection(string id)
        {
            return CreateDocCollection(id);
        }
    }
}

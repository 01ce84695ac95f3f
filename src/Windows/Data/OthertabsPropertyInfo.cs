namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The combos of the other tabs: the search range and object type, and the window selection mode.
    /// </summary>
    public class OthertabsPropertyInfo : PropertyInfoBase
    {
        public DataItemCollection CreateCollection(string id)
        {
            return CreateDocCollection(id);
        }
    }
}

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The table-cell contextual tab.
    /// </summary>
    public class TableCellPropertyInfo : PropertyInfoBase
    {
    }
}

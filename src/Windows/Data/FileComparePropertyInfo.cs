namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The drawing-compare contextual tab.
    /// </summary>
    public class FileComparePropertyInfo : PropertyInfoBase
    {
    }
}

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The section-plane contextual tab.
    /// </summary>
    public class SectionPlanePropertyInfo : PropertyInfoBase
    {
    }
}

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The hatch contextual tab.
    /// </summary>
    public class HatchPropertyInfo : PropertyInfoBase
    {
    }
}

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The other contextual tabs.
    /// </summary>
    public class OtherContextualPropertyInfo : PropertyInfoBase
    {
    }
}

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The source of the effective (multi-object) properties that the property panels bind to.
    /// </summary>
    public sealed class EffectivePropertySource
    {
    }
}

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The context a data item is made in (the array-creation context of DataBindings).
    /// </summary>
    internal sealed class DataItemContext
    {
    }
}

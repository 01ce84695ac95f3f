namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// An item a combo shows by its name and binds by its value.
    /// </summary>
    public interface INamedValue
    {
        string Name { get; }
        object Value { get; }
    }
}

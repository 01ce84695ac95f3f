namespace EvnoTec.ZaldeLix.Internal
{
    using EvnoTec.ZaldeLix.Colors;
    using EvnoTec.ZaldeLix.DatabaseServices;

    /// <summary>
    ///   Defines the - EvnoTec.ZaldeLix.Internal.TrueColorPicker -  class.
    /// </summary>
    public sealed class TrueColorPicker : ComboBoxWrapper
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="TrueColorPicker" /> class.
        /// </summary>
        public TrueColorPicker()
        {
        }
    }
}

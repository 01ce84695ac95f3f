using System;




using EvnoTec.ZaldeLix.Runtime;



namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
  /// <summary>
  /// The UI structure for tools. This is derived from Package. Its functions differentiate
  /// it from a catalog. Palettes contain tools,
  /// have a name which shows at the bottom of the UI, can be imported by other users and
  /// are contained in catalogs.
  /// </summary>
  [Wrapper("ZcTcPalette")]
  public sealed class Palette : Package
  {
    #region Implementation details

    /// <summary>
    /// Factory used by the interop layer; the palette reuses the package base for its unmanaged
    /// pointer.
    /// </summary>
    internal static Palette Create(IntPtr unmanagedPointer, bool bAutoDelete)
    {
      return new Palette(unmanagedPointer, bAutoDelete);
    }

    /// <summary>
    /// Protected internal so only this assembly or derived wrappers can wrap an existing unmanaged
    /// palette.
    /// </summary>
    protected internal Palette(IntPtr unmanagedObjPtr, bool autoDelete)
      : base(unmanagedObjPtr, autoDelete)
    {
    }

    #endregion
  }
}

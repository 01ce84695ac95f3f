namespace EvnoTec.ZaldeLix.Internal
{
  /// <summary>
  /// Defines the type of preview control.
  /// </summary>
  public enum PreviewControlType
  {
    /// <summary>
    /// A Ribbon Item Control.
    /// </summary>
    RibbonItemControl = 1,

    /// <summary>
    /// A Property Palette Control.
    /// </summary>
    PropertyPaletteControl
  }

  public interface ILivePreviewControl : IPreviewContext
  {
    short PreviewDelay { get; set; }
    string Rule { get; set; }
    /// <summary>
    /// PreviewControlType starts at 1, so a default 0 matches no member.
    /// </summary>
    PreviewControlType ControlType { get; set; }
  }

}

using System;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Provides style flags for the group control.
    /// </summary>
    [Flags]
    public enum GroupControlStyles
    {
        /// <summary>
        /// Show the chevron in the title bar to allow the user to collapse the group.
        /// </summary>
        ShowChevron = 0x0001,
        
        /// <summary>
        /// Force the title button to always be shown, visible even when collapsed.
        /// </summary>
        ShowButtonForce = 0x0002,
        
        /// <summary>
        /// Render the contents of tab in inactive mode.
        /// </summary>
        ShowNonActive = 0x0004,
        
        /// <summary>
        /// Do not display the border around the group control's contents.
        /// </summary>
        ShowNoBorder = 0x0008,
        
        /// <summary>
        /// Show group title button as transparent when not hot or focused.
        /// </summary>
        /// <remarks>Only usable when <see cref="ShowButtonForce"/> is specified.</remarks>
        ShowTransparentButton = 0x0010,
        
        /// <summary>
        /// Show border around the group title button.
        /// </summary>
        ShowButtonBorder = 0x0020,
        
        /// <summary>
        /// Show image in an opaque mode.
        /// </summary>
        /// <remarks>Only usable when group control is hosted within windowed panel, not usable when hosted as palette.</remarks>
        ShowOpaqueImage = 0x0080,
    }
}

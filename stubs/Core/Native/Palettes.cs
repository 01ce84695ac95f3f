// Stand-ins for the native structs of the palette sets: the layer's native palette set
// (ZcMgPaletteSet, a CZdUiPaletteSet and a docking control bar) with its palettes, the palette
// kinds, and the dock site. The state of a palette set is a HostPaletteSet, of a palette a
// HostPalette.
using System;

public enum ZcColorThemeEnum
{
    kColorThemeDark = 0,
    kColorThemeLight = 1
}

/// <summary>
/// The layer's native palette set (a CZdUiPaletteSet): its palettes in order.
/// </summary>
public unsafe struct ZcMgPaletteSet
{
    private IntPtr m_state;

    private HostPaletteSet Host { get { return (HostPaletteSet)NativeHeap.State(m_state); } }

    public int paletteNum() { return Host.Palettes.Count; }
    public CZdUiPalette* paletteAt(int index) { return index >= 0 && index < Host.Palettes.Count ? (CZdUiPalette*)Host.Palettes[index].Native : null; }
}

public struct CZdUiPaletteSet
{
    public enum ZdUiTitleBarLocation
    {
        kLeft = 0,
        kRight = 1
    }
}

public struct CZdUiDockControlBar { }
public struct CControlBar { }
public struct CZdUiPalette { }
public struct ZcMgPalette { }
public struct ZcMgWinformPalette { }
public struct ZcMgWPFPalette { }
public struct ZcMgWPFBrowserPalette { }
public struct CZdUiPaletteSetDockSite { }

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

    /// <summary>
    /// The new palette's index; -1 without a palette.
    /// </summary>
    public int add(string name, ZcMgPalette* palette) { return palette == null ? -1 : Host.Add(HostPalette.From(palette), name); }
    public void restore(bool inFloatingFrame) { Host.Restore(inFloatingFrame); }
    public void setMinimumSize(int width, int height) { Host.SetMinimumSize(width, height); }
    public uint dock() { return Host.Dock; }
    public int setDock(uint side) { return Host.SetDock(side) ? 1 : 0; }
    public void ncPaint() { Host.ApplyTheme(); }
}

public unsafe struct ZcMgPalette
{
    private IntPtr m_state;

    private HostPalette Host { get { return (HostPalette)NativeHeap.State(m_state); } }

    public string name() { return Host.Name; }
    public void setName(string name) { Host.Name = name; }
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
public struct ZcMgWinformPalette { }
public struct ZcMgWPFPalette { }
public struct ZcMgWPFBrowserPalette { }

public unsafe struct CZdUiPaletteSetDockSite
{
    private IntPtr m_state;

    internal HostDockSite Host { get { return (HostDockSite)NativeHeap.State(m_state); } }
}

// Stand-ins for the host CAD's functions that the palette sets call: the constructors of the
// layer's native palette set, palettes (WinForms, WPF, WPF with a browser) and dock site, the
// unwinding of a palette whose constructor threw, the event flags, and the palette set's
// properties (count, activation, removal, themed icons, anchoring, title-bar side, opacity,
// roll-up, auto roll-up, dock sides, style). See HostPaletteSet.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Windows;

internal unsafe partial class Module1
{
    private static HWND__* s_desktop;

    internal static ZcMgPaletteSet* ZcMgPaletteSet_Construct(ZcMgPaletteSet* memory, PaletteSet owner, string name, Guid id)
    {
        return HostPaletteSet.Construct(memory, owner, name, id);
    }

    internal static void ZcMgPaletteSet_Destruct(ZcMgPaletteSet* set)
    {
        HostPaletteSet.From(set).Destroy(false);
    }

    internal static ZcMgWinformPalette* ezu(ZcMgWinformPalette* memory, Control control)
    {
        return (ZcMgWinformPalette*)HostPalette.Construct(memory, control);
    }

    /// <summary>
    /// A WPF palette: the visual in a child window of the palette's page, sized with the page when
    /// asked to.
    /// </summary>
    internal static ZcMgWPFPalette* fah(ZcMgWPFPalette* memory, System.Windows.Media.Visual visual, bool resizeContentToPaletteSize)
    {
        Panel panel = new Panel();
        HostPalette.Construct(memory, panel);
        PaletteHwndSource source = new PaletteHwndSource((HWND__*)panel.Handle.ToPointer());
        source.RootVisual = visual;
        if (resizeContentToPaletteSize)
        {
            source.SizeToContent = System.Windows.SizeToContent.Manual;
        }
        return memory;
    }

    /// <summary>
    /// A WPF palette with a browser: the page at htmlPage, with the scriptable object's name, and
    /// the visual; the browser shows first when asked to.
    /// </summary>
    internal static ZcMgWPFBrowserPalette* fas(ZcMgWPFBrowserPalette* memory, System.Windows.Media.Visual visual, string htmlPage, string scriptableName, bool showBrowserFirst)
    {
        Panel panel = new Panel();
        WebBrowser browser = new WebBrowser();
        browser.Dock = DockStyle.Fill;
        browser.Name = scriptableName;
        browser.Navigate(htmlPage);
        Panel content = new Panel();
        content.Dock = DockStyle.Fill;
        panel.Controls.Add(showBrowserFirst ? (Control)content : browser);
        panel.Controls.Add(showBrowserFirst ? (Control)browser : content);
        HostPalette.Construct(memory, panel);
        PaletteHwndSource source = new PaletteHwndSource((HWND__*)content.Handle.ToPointer());
        source.RootVisual = visual;
        return memory;
    }

    /// <summary>
    /// A palette's destructor, which unwinding calls when its constructor threw.
    /// </summary>
    internal static void coz(void* palette)
    {
        IntPtr handle = *(IntPtr*)palette;
        if (handle != IntPtr.Zero)
        {
            GCHandle.FromIntPtr(handle).Free();
            *(IntPtr*)palette = IntPtr.Zero;
        }
    }

    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> destructor, void* memory)
    {
        if (memory != null)
        {
            destructor(memory);
            Marshal.FreeHGlobal((IntPtr)memory);
        }
    }

    internal static void fce(ZcMgPaletteSet* set, int flag)
    {
        HostPaletteSet.From(set).Flags |= flag;
    }

    internal static void fcf(ZcMgPaletteSet* set, int flag)
    {
        HostPaletteSet.From(set).Flags &= ~flag;
    }

    internal static HWND__* GetDesktopWindow()
    {
        if (s_desktop == null)
        {
            s_desktop = (HWND__*)NativeHeap.Alloc("desktop", 8);
        }
        return s_desktop;
    }

    internal static int gji(CZdUiPaletteSet* set)
    {
        return HostPaletteSet.From(set).Palettes.Count;
    }

    internal static int glb(CZdUiPaletteSet* set, int index)
    {
        return HostPaletteSet.From(set).Activate(index) ? 1 : 0;
    }

    internal static int gkx(CZdUiPaletteSet* set, int index)
    {
        return HostPaletteSet.From(set).Remove(index) ? 1 : 0;
    }

    internal static void gkw(CZdUiPaletteSet* set, HICON__* icon, ZcColorThemeEnum theme, bool bigIcon)
    {
        HostPaletteSet.From(set).SetThemedIcon(icon, theme, bigIcon);
    }

    internal static bool gks(CZdUiDockControlBar* set)
    {
        return HostPaletteSet.From(set).Anchored;
    }

    internal static int gjz(CZdUiPaletteSet* set)
    {
        return HostPaletteSet.From(set).TitleBarLocation;
    }

    internal static void gjy(CZdUiPaletteSet* set, CZdUiPaletteSet.ZdUiTitleBarLocation location)
    {
        HostPaletteSet.From(set).SetTitleBarLocation((int)location);
    }

    internal static int gki(CZdUiPaletteSet* set)
    {
        return HostPaletteSet.From(set).Opacity;
    }

    internal static void gkh(CZdUiPaletteSet* set, int opacity)
    {
        HostPaletteSet.From(set).SetOpacity(opacity);
    }

    internal static int gkg(CZdUiPaletteSet* set)
    {
        return HostPaletteSet.From(set).RolledUp ? 1 : 0;
    }

    internal static void gkf(CZdUiPaletteSet* set)
    {
        HostPaletteSet.From(set).RollUp();
    }

    internal static void gke(CZdUiPaletteSet* set, bool delay)
    {
        HostPaletteSet.From(set).RollDown();
    }

    internal static int gkr(CZdUiPaletteSet* set)
    {
        return HostPaletteSet.From(set).AutoRollUp ? 1 : 0;
    }

    internal static int gkq(CZdUiPaletteSet* set, int autoRollUp)
    {
        HostPaletteSet.From(set).AutoRollUp = autoRollUp != 0;
        return 1;
    }

    internal static void gkt(CZdUiPaletteSet* set, uint sides)
    {
        HostPaletteSet.From(set).DockEnabled = sides;
    }

    internal static uint gkb(CZdUiPaletteSet* set)
    {
        return HostPaletteSet.From(set).Style;
    }

    internal static void gka(CZdUiPaletteSet* set, uint style)
    {
        HostPaletteSet.From(set).Style = style;
    }

    internal static CZdUiPaletteSetDockSite* CZdUiPaletteSetDockSite_Construct(CZdUiPaletteSetDockSite* memory, uint side)
    {
        NativeHeap.Construct(memory, new HostDockSite(side));
        return memory;
    }

    internal static bool gle(CZdUiPaletteSetDockSite* site, CControlBar* set)
    {
        return site != null && set != null && site->Host.Dock(HostPaletteSet.From(set));
    }
}

// Stand-in for the host CAD's palette sets (the native CZdUiPaletteSet behind the layer's
// ZcMgPaletteSet): a tool window with one tab per palette, floating on its own, in a floating frame,
// or docked on a side of the main window. It keeps the set's state (style, opacity, dock sides,
// roll-up, title-bar side, themed icons) and raises the set's notifications, for the events whose
// flags the layer set, when its window moves, resizes, shows or hides, gets the focus or help, when
// another palette becomes active, when it is first shown (Load, restoring what was saved under the
// set's Guid), when its dock bar shows or hides (docked or floated), when a palette's tab is right-clicked
// (the set adds to its shortcut menu) and when the host quits (Save, then Destroy).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Windows;
using MenuItem = EvnoTec.ZaldeLix.Windows.MenuItem;

/// <summary>
/// A palette: a tab page holding the palette's content.
/// </summary>
internal sealed unsafe class HostPalette
{
    public HostPalette(Control content)
    {
        Page = new TabPage();
        if (content != null)
        {
            content.Dock = DockStyle.Fill;
            Page.Controls.Add(content);
        }
    }

    public TabPage Page { get; private set; }
    public void* Native { get; set; }

    public string Name
    {
        get { return Page.Text; }
        set { Page.Text = value ?? ""; }
    }

    public static void* Construct(void* memory, Control content)
    {
        HostPalette palette = new HostPalette(content);
        NativeHeap.Construct(memory, palette);
        palette.Native = memory;
        return memory;
    }

    public static HostPalette From(void* palette)
    {
        return palette == null ? null : (HostPalette)NativeHeap.State(*(IntPtr*)palette);
    }
}

internal sealed unsafe class HostPaletteSet : HostWindow
{
    private static readonly List<HostPaletteSet> s_sets = new List<HostPaletteSet>();
    private readonly Form m_form;
    private readonly TabControl m_tabs;
    private readonly Dictionary<int, Icon> m_themedIcons = new Dictionary<int, Icon>();
    private HostPalette m_active;
    private bool m_rolledUp;
    private int m_height;
    private bool m_destroyed;
    private Form m_floatingFrame;
    private Rectangle m_floatingBounds;
    private readonly string m_name;

    public HostPaletteSet(PaletteSet owner, string name, Guid id)
        : base(new Form())
    {
        Owner = owner;
        Id = id;
        Palettes = new List<HostPalette>();
        DockEnabled = 0xF000;
        Opacity = 100;
        m_form = (Form)Control;
        m_name = name ?? "";
        m_form.Text = m_name;
        m_form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
        m_form.ShowInTaskbar = false;
        m_form.StartPosition = FormStartPosition.Manual;
        m_form.Bounds = new Rectangle(100, 100, 300, 400);
        m_form.Owner = HostFrame.Instance.Form;
        m_tabs = new TabControl();
        m_tabs.Dock = DockStyle.Fill;
        m_form.Controls.Add(m_tabs);
        m_tabs.SelectedIndexChanged += (s, e) => OnPaletteActivated();
        m_form.LocationChanged += (s, e) => Raise(256, () => Owner.FireMoved(m_form.Left, m_form.Top));
        m_form.SizeChanged += (s, e) => Raise(32, () => Owner.FireSizeChange(m_form.Width, m_form.Height));
        m_form.VisibleChanged += (s, e) => Raise(4, () => Owner.FireStateChange(m_form.Visible ? StateEventIndex.Show : StateEventIndex.Hide));
        m_form.Activated += (s, e) => Raise(1024, () => Owner.FireSetFocus(null));
        m_form.HelpRequested += (s, e) => Raise(512, () => Owner.FireHelp());
        m_form.ResizeBegin += (s, e) => Raise(4096, () => Owner.FireHostEnterSizeMove(true));
        m_form.ResizeEnd += (s, e) => Raise(4096, () => Owner.FireHostEnterSizeMove(false));
        HostFrame.Instance.Form.LocationChanged += (s, e) =>
        {
            if (Dock != 0)
            {
                Raise(2048, () => Owner.FireHostMoved(HostFrame.Instance.Form.Left, HostFrame.Instance.Form.Top));
            }
        };
        // Closing a palette set only hides it, as the CAD does.
        m_form.FormClosing += (s, e) =>
        {
            if (e.CloseReason == CloseReason.UserClosing && !m_destroyed)
            {
                e.Cancel = true;
                m_form.Hide();
            }
        };
        if (s_sets.Count == 0)
        {
            HostApplication.QuitWillStart += SaveAndDestroyAll;
        }
        s_sets.Add(this);
    }

    public static HostPaletteSet From(void* set)
    {
        return (HostPaletteSet)NativeHeap.State(*(IntPtr*)set);
    }

    public static ZcMgPaletteSet* Construct(ZcMgPaletteSet* memory, PaletteSet owner, string name, Guid id)
    {
        HostPaletteSet set = new HostPaletteSet(owner, name, id);
        NativeHeap.Construct(memory, set);
        set.Native = memory;
        return memory;
    }

    public ZcMgPaletteSet* Native { get; private set; }

    public PaletteSet Owner { get; private set; }
    public Guid Id { get; private set; }
    public List<HostPalette> Palettes { get; private set; }
    public int Flags { get; set; }
    private uint m_style;

    /// <summary>
    /// PaletteSetStyles bits the window shows: ShowCloseButton (0x8) gives it its close button,
    /// UsePaletteNameAsTitleForSingle (0x80) titles it with its only palette's name, NoTitleBar
    /// (0x8000) takes the title bar away while it floats.
    /// </summary>
    public uint Style
    {
        get { return m_style; }
        set
        {
            m_style = value;
            m_form.ControlBox = (value & 0x8) != 0;
            if (m_form.TopLevel)
            {
                m_form.FormBorderStyle = (value & 0x8000) != 0 ? FormBorderStyle.None : FormBorderStyle.SizableToolWindow;
            }
            UpdateTitle();
        }
    }

    private void UpdateTitle()
    {
        m_form.Text = (m_style & 0x80) != 0 && Palettes.Count == 1 ? Palettes[0].Name : m_name;
    }
    public uint DockEnabled { get; set; }
    public uint Dock { get; private set; }
    public int Opacity { get; private set; }
    public bool AutoRollUp { get; set; }
    public int TitleBarLocation { get; private set; }
    public bool Anchored { get; private set; }
    public bool Restored { get; private set; }

    private void Raise(int flag, Action fire)
    {
        if ((Flags & flag) != 0 && !m_destroyed)
        {
            HostReactor.Forward(fire);
        }
    }

    protected override Control Frame
    {
        get { return m_floatingFrame ?? (Control)m_form; }
    }

    /// <summary>
    /// The palette's index; the first palette becomes the active one.
    /// </summary>
    public int Add(HostPalette palette, string name)
    {
        palette.Name = name;
        Palettes.Add(palette);
        m_tabs.TabPages.Add(palette.Page);
        UpdateTitle();
        if (m_active == null)
        {
            OnPaletteActivated();
        }
        return Palettes.Count - 1;
    }

    public bool Activate(int index)
    {
        if (index < 0 || index >= Palettes.Count)
        {
            return false;
        }
        m_tabs.SelectedIndex = index;
        return true;
    }

    /// <summary>
    /// When the active palette goes, the one that takes its place reports no deactivated palette.
    /// </summary>
    public bool Remove(int index)
    {
        if (index < 0 || index >= Palettes.Count)
        {
            return false;
        }
        HostPalette palette = Palettes[index];
        Palettes.RemoveAt(index);
        if (m_active == palette)
        {
            m_active = null;
        }
        m_tabs.TabPages.Remove(palette.Page);
        palette.Page.Dispose();
        NativeHeap.Free(palette.Native);
        UpdateTitle();
        OnPaletteActivated();
        return true;
    }

    public static HostPaletteSet Find(string name)
    {
        return s_sets.Find(set => string.Equals(set.m_name, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// A right click on the palette's tab (hit flag 1, the client area): the shortcut menu holds the
    /// host's own item (0 Close) unless the set's PaletteAddContextMenu lists it in RemoveMenuItems,
    /// then the items the set adds, their ids issued by the palette sets' menu id generator. The
    /// chosen item number is read from the command line.
    /// </summary>
    public void RightClickTab(int tab)
    {
        List<MenuItem> added = new List<MenuItem>();
        List<int> removed = new List<int>();
        Raise(16, () => Owner.FireAddContextMenuItems(added, removed, 1, tab));
        PaletteSetMenuIdGenerator.ResetId();
        PaletteSetMenuIdGenerator menu = new PaletteSetMenuIdGenerator();
        MenuItem close = new MenuItem("Close");
        close.Click += (s, e) => m_form.Hide();
        if (!removed.Contains(0))
        {
            menu.MenuItems.Add(close);
        }
        added.ForEach(item => menu.MenuItems.Add(item));
        HostContextMenus.IssueIds(menu.MenuItems, menu);
        List<MenuItem> choices = new List<MenuItem>();
        HostCommandLine.Write("Palette menu:\n");
        HostContextMenus.Print(menu.MenuItems, "  ", choices);
        MenuItem chosen = HostContextMenus.Choose(choices);
        if (chosen != null)
        {
            HostReactor.Forward(() => chosen.OnCommand(chosen.MenuID));
        }
    }

    private void OnPaletteActivated()
    {
        int index = m_tabs.SelectedIndex;
        HostPalette current = index >= 0 && index < Palettes.Count ? Palettes[index] : null;
        HostPalette previous = m_active;
        if (current == previous || (current != null && !Palettes.Contains(current)))
        {
            return;
        }
        m_active = current;
        Raise(8, () => Owner.FirePaletteActivated(current == null ? null : (CZdUiPalette*)current.Native, previous == null ? null : (CZdUiPalette*)previous.Native));
    }

    public bool SetOpacity(int percent)
    {
        Opacity = Math.Max(0, Math.Min(100, percent));
        m_form.Opacity = Opacity / 100.0;
        return true;
    }

    public void SetTitleBarLocation(int location)
    {
        if (TitleBarLocation == location)
        {
            return;
        }
        TitleBarLocation = location;
        m_form.RightToLeftLayout = location == 1;
        m_form.RightToLeft = location == 1 ? RightToLeft.Yes : RightToLeft.No;
        if (!m_destroyed)
        {
            HostReactor.Forward(() => Owner.FireTitleBarLocationChange());
        }
    }

    public bool RolledUp
    {
        get { return m_rolledUp; }
    }

    /// <summary>
    /// Rolled up, only the title bar of the window shows.
    /// </summary>
    public void RollUp()
    {
        if (m_rolledUp)
        {
            return;
        }
        m_height = m_form.Height;
        m_rolledUp = true;
        m_form.Height = m_form.Height - m_form.ClientSize.Height;
    }

    public void RollDown()
    {
        if (!m_rolledUp)
        {
            return;
        }
        m_rolledUp = false;
        m_form.Height = m_height;
    }

    public void SetMinimumSize(int width, int height)
    {
        m_form.MinimumSize = new Size(width, height);
    }

    /// <summary>
    /// The icon for a theme and size; the window shows the small icon of the current theme
    /// (COLORTHEME 1 is light).
    /// </summary>
    public void SetThemedIcon(HICON__* handle, ZcColorThemeEnum theme, bool big)
    {
        int key = (int)theme * 2 + (big ? 1 : 0);
        if (handle == null)
        {
            m_themedIcons.Remove(key);
        }
        else
        {
            m_themedIcons[key] = Icon.FromHandle(new IntPtr(handle));
        }
        ApplyTheme();
    }

    public void ApplyTheme()
    {
        object theme;
        int light = HostSystemVariables.TryGet("COLORTHEME", out theme) ? Convert.ToInt32(theme) : 0;
        Icon icon;
        if (m_themedIcons.TryGetValue(light * 2, out icon))
        {
            SetIcon((HICON__*)icon.Handle.ToPointer(), false);
        }
        if (m_themedIcons.TryGetValue(light * 2 + 1, out icon))
        {
            SetIcon((HICON__*)icon.Handle.ToPointer(), true);
        }
        m_form.Invalidate(true);
    }

    /// <summary>
    /// Docks the set on one side of the main window (DockSides Left 0x1000, Top 0x2000, Right
    /// 0x4000, Bottom 0x8000), or floats it again with 0. A side not enabled is refused.
    /// </summary>
    public bool SetDock(uint side)
    {
        Panel site = Site(side);
        if (side != 0 && (site == null || (DockEnabled & side) == 0))
        {
            return false;
        }
        return DockIn(site, side);
    }

    public bool DockIn(Panel site, uint side)
    {
        bool visible = IsVisible;
        Panel old = m_form.Parent as Panel;
        if (old == null && site != null)
        {
            // Floating again takes the floating bounds back.
            m_floatingBounds = Frame.Bounds;
        }
        if (m_floatingFrame != null)
        {
            m_floatingFrame.Controls.Remove(m_form);
            m_floatingFrame.Dispose();
            m_floatingFrame = null;
        }
        if (site == null)
        {
            if (old != null)
            {
                old.Controls.Remove(m_form);
                old.Visible = old.Controls.Count != 0;
            }
            m_form.TopLevel = true;
            m_form.FormBorderStyle = (m_style & 0x8000) != 0 ? FormBorderStyle.None : FormBorderStyle.SizableToolWindow;
            m_form.Owner = HostFrame.Instance.Form;
            if (old != null)
            {
                m_form.Bounds = m_floatingBounds;
            }
        }
        else
        {
            m_form.TopLevel = false;
            m_form.FormBorderStyle = FormBorderStyle.None;
            m_form.Dock = DockStyle.Fill;
            site.Controls.Add(m_form);
            site.Visible = true;
        }
        Dock = side;
        Anchored = false;
        m_form.Visible = visible;
        if ((old != null) != (site != null))
        {
            Raise(128, () => Owner.FireShowDockBar(site != null));
        }
        // The main window's dock layout changed.
        EvnoTec.ZaldeLix.Internal.Reactors.ApplicationEventManager.Instance().FireDockLayoutChanged();
        return true;
    }

    public static Panel Site(uint side)
    {
        switch (side)
        {
            case 0x1000: return HostFrame.Instance.LeftDock;
            case 0x2000: return HostFrame.Instance.TopDock;
            case 0x4000: return HostFrame.Instance.RightDock;
            case 0x8000: return HostFrame.Instance.BottomDock;
        }
        return null;
    }

    /// <summary>
    /// The first show: a floating frame when asked for, then the state saved under the Guid is
    /// restored and the set hears Load with the section it was saved in.
    /// </summary>
    public void Restore(bool inFloatingFrame)
    {
        if (Restored)
        {
            return;
        }
        Restored = true;
        if (inFloatingFrame && Dock == 0)
        {
            m_floatingFrame = new Form();
            m_floatingFrame.Text = m_form.Text;
            m_floatingFrame.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            m_floatingFrame.ShowInTaskbar = false;
            m_floatingFrame.StartPosition = FormStartPosition.Manual;
            m_floatingFrame.Bounds = m_form.Bounds;
            m_floatingFrame.Owner = HostFrame.Instance.Form;
            m_form.TopLevel = false;
            m_form.FormBorderStyle = FormBorderStyle.None;
            m_form.Dock = DockStyle.Fill;
            m_floatingFrame.Controls.Add(m_form);
        }
        if (Id == Guid.Empty)
        {
            return;
        }
        using (IConfigurationSection section = OpenSection())
        {
            if (section.Contains("Left"))
            {
                m_form.Bounds = new Rectangle(Convert.ToInt32(section.ReadProperty("Left", 0)), Convert.ToInt32(section.ReadProperty("Top", 0)),
                    Convert.ToInt32(section.ReadProperty("Width", 300)), Convert.ToInt32(section.ReadProperty("Height", 400)));
                uint side = Convert.ToUInt32(section.ReadProperty("Dock", 0));
                if (side != 0)
                {
                    SetDock(side);
                }
            }
            Raise(2, () => Owner.FireLoad(section));
        }
    }

    private IConfigurationSection OpenSection()
    {
        string key = HostApplicationServices.Current.UserRegistryProductRootKey + @"\Profiles\"
            + EvnoTec.ZaldeLix.ApplicationServices.Core.Application.GetSystemVariable("CPROFILE") + @"\Palettes\" + Id.ToString("B");
        return new ConfigurationSectionOnRegistry(new IntPtr(unchecked((int)0x80000001)), key, false);
    }

    /// <summary>
    /// Writes the set's bounds and dock side under its Guid, then the set hears Saving and Save
    /// with that section to add its own data.
    /// </summary>
    public void Save()
    {
        if (Id == Guid.Empty || m_destroyed)
        {
            return;
        }
        using (IConfigurationSection section = OpenSection())
        {
            Rectangle bounds = m_form.TopLevel ? m_form.Bounds : m_form.RectangleToScreen(m_form.ClientRectangle);
            section.WriteProperty("Left", bounds.Left);
            section.WriteProperty("Top", bounds.Top);
            section.WriteProperty("Width", bounds.Width);
            section.WriteProperty("Height", bounds.Height);
            section.WriteProperty("Dock", (int)Dock);
            Raise(1, () => Owner.FireSaving(section));
            Raise(1, () => Owner.FireSave(section));
        }
    }

    /// <summary>
    /// The native set is destroyed and the set hears PaletteSetDestroy. When the host destroys it
    /// (on quit), the set's wrapper lets go of it and the host frees it; otherwise the wrapper is
    /// deleting it.
    /// </summary>
    public void Destroy(bool byHost)
    {
        if (m_destroyed)
        {
            return;
        }
        Raise(64, () => Owner.FireDestroy());
        m_destroyed = true;
        s_sets.Remove(this);
        m_form.Close();
        m_form.Dispose();
        if (m_floatingFrame != null)
        {
            m_floatingFrame.Dispose();
        }
        foreach (HostPalette palette in Palettes)
        {
            NativeHeap.Free(palette.Native);
        }
        Palettes.Clear();
        if (byHost)
        {
            HostReactor.Forward(() => Owner.Disconnect());
            NativeHeap.Free(Native);
        }
    }

    private static void SaveAndDestroyAll()
    {
        foreach (HostPaletteSet set in s_sets.ToArray())
        {
            set.Save();
            set.Destroy(true);
        }
    }
}

/// <summary>
/// A dock site: a side of the main window that palette sets dock in, whether or not they allow
/// that side themselves.
/// </summary>
internal sealed class HostDockSite
{
    public HostDockSite(uint side)
    {
        Side = side;
    }

    public uint Side { get; private set; }

    public bool Dock(HostPaletteSet set)
    {
        Panel site = HostPaletteSet.Site(Side);
        return site != null && set.DockIn(site, Side);
    }
}

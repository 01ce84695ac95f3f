// Stand-in for the host CAD's shortcut menu: the context-menu extensions registered with it
// (application-wide ones, and ones for a class of objects), and the menu it shows on a right
// click in the drawing area. The host's command line prints the menu and reads the chosen item.
// HostContextMenu is the state of the layer's native bridge (ContextMenuExtImpl): it raises the
// extension's Popup, issues the ids of its items and dispatches the chosen id to them.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;

internal sealed unsafe class HostContextMenu
{
    private readonly ContextMenuExtImpl* m_native;

    public HostContextMenu(ContextMenuExtImpl* native)
    {
        m_native = native;
    }

    /// <summary>
    /// The extension, read from the bridge's gcroot slot through the layer's Module1.emj.
    /// </summary>
    public ContextMenuExtension Extension
    {
        get { return Module1.emj(m_native->Extension); }
    }

    /// <summary>
    /// Before the menu shows: the extension hears Popup, then each visible item gets a new id.
    /// </summary>
    public void OnUpdateMenu()
    {
        HostReactor.Forward(() => Extension.FirePopup(EventArgs.Empty));
        HostContextMenus.IssueIds(Extension.MenuItems, Extension);
    }

    /// <summary>
    /// The chosen id goes down every item of the extension; the leaf with that id is clicked.
    /// </summary>
    public void OnCommand(uint id)
    {
        foreach (IMenuItem item in Extension.MenuItems)
        {
            MenuItem menuItem = item as MenuItem;
            if (menuItem != null)
            {
                HostReactor.Forward(() => menuItem.OnCommand(id));
            }
        }
    }
}

internal static unsafe class HostContextMenus
{
    private sealed class Registration
    {
        public HostContextMenu Menu;
        public string AppName;
        public RXClass Class;
    }

    private static readonly List<Registration> s_default = new List<Registration>();
    private static readonly List<Registration> s_object = new List<Registration>();

    public static bool AddDefault(ContextMenuExtImpl* context, string appName)
    {
        if (Find(s_default, context, null) != null)
        {
            return false;
        }
        s_default.Add(new Registration { Menu = context->Host, AppName = appName });
        return true;
    }

    public static bool RemoveDefault(ContextMenuExtImpl* context)
    {
        return s_default.Remove(Find(s_default, context, null));
    }

    public static bool AddObject(RXClass rxClass, ContextMenuExtImpl* context)
    {
        if (rxClass == null || Find(s_object, context, rxClass) != null)
        {
            return false;
        }
        s_object.Add(new Registration { Menu = context->Host, Class = rxClass });
        return true;
    }

    public static bool RemoveObject(RXClass rxClass, ContextMenuExtImpl* context)
    {
        return s_object.Remove(Find(s_object, context, rxClass));
    }

    private static Registration Find(List<Registration> list, ContextMenuExtImpl* context, RXClass rxClass)
    {
        return list.Find(r => r.Menu == context->Host && (rxClass == null || r.Class == rxClass));
    }

    /// <summary>
    /// The owner menu issues each visible item its id.
    /// </summary>
    internal static void IssueIds(MenuItemCollection items, Menu owner)
    {
        foreach (IMenuItem item in items)
        {
            MenuItem menuItem = item as MenuItem;
            if (menuItem != null && menuItem.Visible)
            {
                menuItem.MenuID = owner.IssueMenuId();
                IssueIds(menuItem.MenuItems, owner);
            }
        }
    }

    /// <summary>
    /// A right click in the drawing area. With objects picked first, the menu holds the extensions
    /// for their classes (an entity's class is its DXF type, as "LINE" for ZcDbLine; ZcDbEntity
    /// covers every entity); without, the application-wide extensions. Each extension with a
    /// title is a submenu. The chosen item number is read from the command line; Enter or ^C
    /// dismisses the menu.
    /// </summary>
    public static void ShowShortcutMenu()
    {
        ObjectId[] picked = HostSelectionSets.GetPickFirst(HostDocumentManager.Instance.Active);
        List<HostContextMenu> menus = new List<HostContextMenu>();
        if (picked.Length == 0)
        {
            s_default.ForEach(r => menus.Add(r.Menu));
        }
        else
        {
            foreach (Registration registration in s_object)
            {
                if (Array.Exists(picked, id => IsOfClass(id, registration.Class)) && !menus.Contains(registration.Menu))
                {
                    menus.Add(registration.Menu);
                }
            }
        }
        List<MenuItem> choices = new List<MenuItem>();
        List<HostContextMenu> owners = new List<HostContextMenu>();
        HostCommandLine.Write("Shortcut menu:\n");
        foreach (HostContextMenu menu in menus)
        {
            menu.OnUpdateMenu();
            string indent = "  ";
            if (!string.IsNullOrEmpty(menu.Extension.Title))
            {
                HostCommandLine.Write(indent + menu.Extension.Title + " >\n");
                indent += "  ";
            }
            Print(menu.Extension.MenuItems, indent, choices);
            while (owners.Count < choices.Count)
            {
                owners.Add(menu);
            }
        }
        MenuItem chosen = Choose(choices);
        if (chosen != null)
        {
            owners[choices.IndexOf(chosen)].OnCommand(chosen.MenuID);
        }
    }

    /// <summary>
    /// Reads the number of an enabled item; Enter or ^C dismisses the menu (null).
    /// </summary>
    internal static MenuItem Choose(List<MenuItem> choices)
    {
        if (choices.Count == 0)
        {
            HostCommandLine.Write("  (no items)\n");
            return null;
        }
        while (true)
        {
            HostCommandLine.Write("Choose an item: ");
            string line = HostCommandLine.ReadLine == null ? null : HostCommandLine.ReadLine();
            if (line == null || line.Trim().Length == 0 || line.Trim() == "^C")
            {
                return null;
            }
            int number;
            if (int.TryParse(line.Trim(), out number) && number >= 1 && number <= choices.Count && choices[number - 1].Enabled)
            {
                return choices[number - 1];
            }
            HostCommandLine.Write("No such item.\n");
        }
    }

    /// <summary>
    /// Leaves are numbered from 1 in the order shown; an item with sub-items is a submenu.
    /// </summary>
    internal static void Print(MenuItemCollection items, string indent, List<MenuItem> choices)
    {
        foreach (IMenuItem item in items)
        {
            MenuItem menuItem = item as MenuItem;
            if (menuItem == null || !menuItem.Visible)
            {
                continue;
            }
            string marks = (menuItem.Checked ? " [checked]" : "") + (menuItem.Enabled ? "" : " [disabled]");
            if (menuItem.MenuItems.Count != 0)
            {
                HostCommandLine.Write(indent + menuItem.Text + " >" + marks + "\n");
                Print(menuItem.MenuItems, indent + "  ", choices);
            }
            else
            {
                choices.Add(menuItem);
                HostCommandLine.Write(indent + choices.Count + ". " + menuItem.Text + marks + "\n");
            }
        }
    }

    private static bool IsOfClass(ObjectId id, RXClass rxClass)
    {
        string name = rxClass.Name;
        if (string.Equals(name, "ZcDbEntity", StringComparison.OrdinalIgnoreCase))
        {
            return HostEntities.FromId(id) != null;
        }
        Entity entity = HostEntities.FromId(id);
        return entity != null && RXObject.GetClass(entity.GetType()).IsDerivedFrom(rxClass);
    }
}

// Stand-in for what the CAD's user does with the mouse in its windows, typed on the host's command
// line as the host's own commands: RIGHTCLICK (right click in the drawing area: the shortcut menu),
// CLICKSTATUS (a click on a status-bar pane or tray item), BUBBLE (the close button or the link
// of the open tray bubble window) and RIGHTCLICKTAB (right click on a palette's tab: the palette set's menu).
using System;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Runtime;

internal static class HostUserInterface
{
    private static readonly CommandInvokeHandler s_rightClick = HostContextMenus.ShowShortcutMenu;
    private static readonly CommandInvokeHandler s_clickStatus = ClickStatus;
    private static readonly CommandInvokeHandler s_bubble = Bubble;
    private static readonly CommandInvokeHandler s_rightClickTab = RightClickTab;

    public static void RegisterCommands()
    {
        Register("RIGHTCLICK", s_rightClick);
        Register("CLICKSTATUS", s_clickStatus);
        Register("BUBBLE", s_bubble);
        Register("RIGHTCLICKTAB", s_rightClickTab);
    }

    internal static void Register(string name, CommandInvokeHandler handler)
    {
        HostCommandTable.Command command = new HostCommandTable.Command();
        command.GroupName = "HOST";
        command.GlobalName = name;
        command.LocalName = name;
        // Mouse actions, not commands: they leave the document's lock and its pickfirst set alone.
        command.Flags = (int)(CommandFlags.Session | CommandFlags.UsePickSet);
        command.Handler = handler;
        HostCommandTable.Instance.Add(command);
    }

    private static string Ask(string prompt)
    {
        HostCommandLine.Write(prompt);
        string line = HostCommandLine.ReadLine == null ? null : HostCommandLine.ReadLine();
        return line == null || line.Trim() == "^C" ? null : line.Trim();
    }

    /// <summary>
    /// "P2" is the second pane, "T1" the first tray item; then the button, and DOUBLE for a double
    /// click: "P2 RIGHT", "T1 DOUBLE".
    /// </summary>
    private static unsafe void ClickStatus()
    {
        string answer = Ask("Status-bar item (P<n> pane, T<n> tray item) [Left/Right/Middle/Double]: ");
        if (string.IsNullOrEmpty(answer))
        {
            return;
        }
        string[] words = answer.ToUpperInvariant().Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
        int number;
        HostStatusBarItemList list = words[0][0] == 'T' ? HostStatusBar.Application.TrayItems : HostStatusBar.Application.Panes;
        if ((words[0][0] != 'T' && words[0][0] != 'P') || !int.TryParse(words[0].Substring(1), out number) || number < 1 || number > list.Count)
        {
            HostCommandLine.Write("No such status-bar item.\n");
            return;
        }
        MouseButtons button = MouseButtons.Left;
        int clicks = 1;
        for (int i = 1; i < words.Length; i++)
        {
            if (words[i] == "RIGHT")
            {
                button = MouseButtons.Right;
            }
            else if (words[i] == "MIDDLE")
            {
                button = MouseButtons.Middle;
            }
            else if (words[i] == "DOUBLE")
            {
                clicks = 2;
            }
        }
        list.Items[number - 1].Label.Press(button, clicks);
    }

    /// <summary>
    /// "Tools 2": the second tab of the palette set named Tools.
    /// </summary>
    private static void RightClickTab()
    {
        string answer = Ask("Palette set and tab (<name> <n>): ");
        int space = answer == null ? -1 : answer.LastIndexOf(' ');
        HostPaletteSet set = space < 0 ? null : HostPaletteSet.Find(answer.Substring(0, space).Trim());
        int number;
        if (set == null || !int.TryParse(answer.Substring(space + 1), out number) || number < 1 || number > set.Palettes.Count)
        {
            HostCommandLine.Write("No such palette tab.\n");
            return;
        }
        set.RightClickTab(number - 1);
    }

    private static void Bubble()
    {
        HostBubbleWindow bubble = HostBubbleWindow.Open;
        if (bubble == null)
        {
            HostCommandLine.Write("No bubble window is open.\n");
            return;
        }
        string answer = Ask("Bubble window [Close/Link] <Close>: ");
        if (answer == null)
        {
            return;
        }
        if (answer.StartsWith("L", StringComparison.OrdinalIgnoreCase))
        {
            if (!bubble.ClickLink())
            {
                HostCommandLine.Write("The bubble window has no link.\n");
            }
        }
        else
        {
            bubble.ClickClose();
        }
    }
}

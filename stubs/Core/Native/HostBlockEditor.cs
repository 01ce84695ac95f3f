// Stand-in for the host CAD's block editor: BEDIT opens a block of the active drawing in it,
// BVSTATE adds a visibility state to the block open there (the new state becomes current), BCLOSE
// leaves the editor. A block's visibility states are kept for the session. When the editor opens or
// closes (erw), or its states change (erv), the host's ribbon-update core tells the layer's block-editor tab.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;

internal static class HostBlockEditor
{
    private sealed class Visibility
    {
        public readonly List<string> States = new List<string>();
        public int Current;
    }

    private static readonly Dictionary<string, Visibility> s_blocks = new Dictionary<string, Visibility>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The block open in the block editor; null when the editor is closed.
    /// </summary>
    public static string Block { get; private set; }

    /// <summary>
    /// The visibility states of the block open in the editor and the current one; null when it
    /// has none (or the editor is closed).
    /// </summary>
    public static List<string> States(out int current)
    {
        Visibility visibility;
        current = 0;
        if (Block == null || !s_blocks.TryGetValue(Block, out visibility))
            return null;
        current = visibility.Current;
        return new List<string>(visibility.States);
    }

    public static void SetCurrent(string state)
    {
        Visibility visibility;
        if (Block != null && s_blocks.TryGetValue(Block, out visibility) && visibility.States.IndexOf(state) >= 0)
            visibility.Current = visibility.States.IndexOf(state);
    }

    public static void Register(HostCommandTable table)
    {
        HostCommands.Add(table, "BEDIT", BEdit);
        HostCommands.Add(table, "BVSTATE", BVState);
        HostCommands.Add(table, "BCLOSE", BClose);
    }

    private static string Ask(string prompt)
    {
        HostCommandLine.Write(prompt);
        string line = HostCommandLine.ReadLine == null ? null : HostCommandLine.ReadLine();
        return line == "^C" ? null : line;
    }

    private static void BEdit()
    {
        string name = Ask("Block to edit: ");
        HostDocument document = HostDocumentManager.Instance.Active;
        if (string.IsNullOrEmpty(name) || document == null)
            return;
        using (Transaction tr = document.Database.TransactionManager.StartTransaction())
        {
            if (!((BlockTable)tr.GetObject(document.Database.BlockTableId, OpenMode.ForRead)).Has(name))
            {
                HostCommandLine.Write("Block \"" + name + "\" not found.");
                return;
            }
        }
        Block = name;
        UpdateRibbon();
    }

    private static void BVState()
    {
        if (Block == null)
        {
            HostCommandLine.Write("** Not in the block editor **");
            return;
        }
        string name = Ask("New visibility state name: ");
        if (string.IsNullOrEmpty(name))
            return;
        Visibility visibility;
        if (!s_blocks.TryGetValue(Block, out visibility))
            s_blocks[Block] = visibility = new Visibility();
        if (visibility.States.IndexOf(name) < 0)
            visibility.States.Add(name);
        visibility.Current = visibility.States.IndexOf(name);
        HostRibbonUpdata.VisibilityStates(visibility.States, visibility.Current);
    }

    private static void BClose()
    {
        Block = null;
        UpdateRibbon();
    }

    private static unsafe void UpdateRibbon()
    {
        Module1.erw(HostRibbonUpdata.Native, 1);
    }
}

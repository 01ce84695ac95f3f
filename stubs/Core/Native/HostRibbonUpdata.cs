// Stand-in for the host CAD driving the layer's native ribbon-update helper (Windows.Data.RibbonUpdata)
// and the layer's other native-side entry points: the CAD tells the helper what the ribbon and the
// application must hear (a window sized, the options dialog opening, the current layer changed, a
// drawing's layer table changed (as its database reactor for the ribbon does), a key message, the
// block editor's visibility states, nodes of a drawing's IFC tree added or removed),
// and the helper passes each to the layer's callbacks in Module1.2.cs (esc, esa, esf, ery, erv, esd,
// ese, and erw when the block editor opens or closes). Also the host's commands IFCNODE (editing a
// drawing's IFC tree) and DROPFILE (a drawing file dropped onto the main window, which the CAD opens
// in the application context through the layer's epp).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Windows.Data;
using CoreApplication = EvnoTec.ZaldeLix.ApplicationServices.Core.Application;

internal static unsafe class HostRibbonUpdata
{
    private static RibbonUpdata* s_native;

    /// <summary>
    /// The helper, which the layer's native module creates when it is first needed.
    /// </summary>
    public static RibbonUpdata* Native
    {
        get
        {
            if (s_native == null)
            {
                s_native = (RibbonUpdata*)NativeMethods.@new((ulong)sizeof(RibbonUpdata));
            }
            return s_native;
        }
    }

    public static void Start()
    {
        HostUserInterface.Register("IFCNODE", IfcNode);
        HostUserInterface.Register("DROPFILE", DropFile);
        HostSystemVariables.Changed += (name, succeeded) =>
        {
            if (succeeded && string.Equals(name, "CLAYER", StringComparison.OrdinalIgnoreCase))
            {
                HostReactor.Forward(() => Module1.esf(Native, true));
            }
        };
        HostDocumentManager.Instance.DocumentCreated += d => d.Database.ObjectModified += (s, e) =>
        {
            if (e.DBObject is EvnoTec.ZaldeLix.DatabaseServices.LayerTable || e.DBObject is EvnoTec.ZaldeLix.DatabaseServices.LayerTableRecord)
            {
                HostReactor.Forward(() => Module1.esf(Native, true));
            }
        };
    }

    /// <summary>
    /// WM_SIZE of a window: the sizing type (0 restored, 1 minimized, 2 maximized) and client size.
    /// </summary>
    public static void WindowSized(IntPtr hWnd, int type, int width, int height)
    {
        Module1.esc(Native, (HWND__*)hWnd.ToPointer(), type, width, height);
    }

    /// <summary>
    /// The options dialog is about to show its tabs: the layer may add tabs to its tab manager.
    /// </summary>
    public static void OptionsDialogOpening(object tabs)
    {
        CZdUiTabExtensionManager* manager = (CZdUiTabExtensionManager*)NativeHeap.Alloc(tabs, 8);
        try
        {
            Module1.esa(Native, manager);
        }
        finally
        {
            NativeHeap.Free(manager);
        }
    }

    /// <summary>
    /// A key or other message before the CAD translates it: the ribbon may take it. Only where
    /// WPF runs, since the ribbon is a WPF control.
    /// </summary>
    public static bool PreTranslateMessage(int message, IntPtr wParam, IntPtr lParam, IntPtr hWnd)
    {
        return CoreApplication.WpfLoaded && Module1.ery(Native, (uint)message, (uint)wParam.ToInt64(), (uint)lParam.ToInt64(), (HWND__*)hWnd.ToPointer());
    }

    private static string Ask(string prompt)
    {
        HostCommandLine.Write(prompt);
        return HostCommandLine.ReadLine == null ? null : HostCommandLine.ReadLine();
    }

    /// <summary>
    /// Adds or removes a node of the active drawing's IFC tree: its handle, parent node, name and
    /// new state; the CAD reports it to the layer (esd for an added node, ese for a removed one).
    /// </summary>
    private static void IfcNode()
    {
        string action = Ask("IFC tree node [Add/Remove]: ");
        if (string.IsNullOrEmpty(action) || action == "^C")
        {
            return;
        }
        bool add = "ADD".StartsWith(action.ToUpperInvariant(), StringComparison.Ordinal);
        if (!add && !"REMOVE".StartsWith(action.ToUpperInvariant(), StringComparison.Ordinal))
        {
            HostCommandLine.Write("Invalid option keyword.\n");
            return;
        }
        string[] prompts = { "Node handle: ", "Parent node: ", "Node name: ", "New state: " };
        ZcString*[] texts = new ZcString*[4];
        for (int i = 0; i < 4; i++)
        {
            string text = Ask(prompts[i]);
            if (text == null || text == "^C")
            {
                Free(texts);
                return;
            }
            texts[i] = (ZcString*)NativeMethods.@new(24);
            HostZcString.Set(texts[i], text);
        }
        ZcDbDatabase* database = (ZcDbDatabase*)HostDocumentManager.Instance.Active.Database.UnmanagedObject.ToPointer();
        try
        {
            if (add)
            {
                Module1.esd(Native, database, texts[0], texts[1], texts[2], texts[3]);
            }
            else
            {
                Module1.ese(Native, database, texts[0], texts[1], texts[2], texts[3]);
            }
        }
        finally
        {
            Free(texts);
        }
    }

    private static void Free(ZcString*[] texts)
    {
        foreach (ZcString* text in texts)
        {
            if (text != null)
            {
                Module1.fjh(text);
                NativeMethods.DeleteAllocation(text);
            }
        }
    }

    /// <summary>
    /// The block editor's visibility states changed (states null: no visibility parameter): the CAD
    /// shows them in the ribbon's visibility panel through the layer's erv.
    /// </summary>
    public static void VisibilityStates(List<string> states, int current)
    {
        int count = states == null ? 0 : states.Count;
        IntPtr[] texts = new IntPtr[count];
        for (int i = 0; i < count; i++)
        {
            texts[i] = Marshal.StringToHGlobalUni(states[i]);
        }
        try
        {
            fixed (IntPtr* list = texts)
            {
                char** buffer = (char**)list;
                HostReactor.Forward(() => Module1.erv(Native, states != null, current, buffer, (uint)count));
            }
        }
        finally
        {
            Array.ForEach(texts, Marshal.FreeHGlobal);
        }
    }

    private static void DropFile()
    {
        string path = Ask("Drawing file dropped: ");
        if (!string.IsNullOrEmpty(path))
        {
            HostApplication.ExecuteInApplicationContext(() => Module1.epp(path.Trim('"')));
        }
    }
}

// Stand-ins for the host CAD's dialog functions that the layer's dialogs run (HostDialogs): each
// returns 1 when the user made a choice, which it stores in the reference arguments, and 0 when
// the user cancelled. Each runs as a modal dialog, which the layer hears of (EnterModal/LeaveModal).
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;

internal unsafe partial class Module1
{
    private delegate bool HostDialog<T>(ref T value);

    private static int RunModalDialog<T>(ref T value, HostDialog<T> dialog)
    {
        T chosen = value;
        bool made = false;
        HostApplication.RunModal(() => made = dialog(ref chosen));
        value = chosen;
        return made ? 1 : 0;
    }

    internal static int zcedSetColorDialogTrueColor(ref Color color, bool allowMetaColor, int tabs)
    {
        return RunModalDialog(ref color, (ref Color value) => HostDialogs.Color(ref value, allowMetaColor, tabs));
    }

    internal static int zcedLinetypeDialog(ref ObjectId linetype, bool includeByBlockByLayer)
    {
        return RunModalDialog(ref linetype, (ref ObjectId value) => HostDialogs.Linetype(ref value, includeByBlockByLayer));
    }

    internal static int zcedLineWeightDialog(ref int lineWeight, bool includeByBlockByLayer)
    {
        return RunModalDialog(ref lineWeight, (ref int value) => HostDialogs.LineWeight(ref value, includeByBlockByLayer));
    }

    internal static int zcedPlotStyleDialog(ref string plotStyle, bool includeByBlockByLayer)
    {
        return RunModalDialog(ref plotStyle, (ref string value) => HostDialogs.PlotStyle(ref value, includeByBlockByLayer));
    }

    internal static int zcedLayerTransparencyDialog(ref uint percent)
    {
        return RunModalDialog(ref percent, (ref uint value) => HostDialogs.Transparency(ref value));
    }

    internal static int zcedGetFileNavDialog(string title, string defaultName, string extension, string dialogName, int flags, out string[] files)
    {
        files = null;
        return RunModalDialog(ref files, (ref string[] value) => HostDialogs.FileNav(title ?? "", defaultName ?? "", extension ?? "", dialogName ?? "", flags, out value));
    }
}

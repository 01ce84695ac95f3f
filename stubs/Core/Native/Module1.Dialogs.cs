// Stand-ins for the host CAD's dialog functions that the layer's dialogs run (HostDialogs): each
// returns 1 when the user made a choice, which it stores in the reference arguments, and 0 when
// the user cancelled.
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;

internal unsafe partial class Module1
{
    internal static int zcedSetColorDialogTrueColor(ref Color color, bool allowMetaColor, int tabs)
    {
        return HostDialogs.Color(ref color, allowMetaColor, tabs) ? 1 : 0;
    }

    internal static int zcedLinetypeDialog(ref ObjectId linetype, bool includeByBlockByLayer)
    {
        return HostDialogs.Linetype(ref linetype, includeByBlockByLayer) ? 1 : 0;
    }

    internal static int zcedLineWeightDialog(ref int lineWeight, bool includeByBlockByLayer)
    {
        return HostDialogs.LineWeight(ref lineWeight, includeByBlockByLayer) ? 1 : 0;
    }

    internal static int zcedPlotStyleDialog(ref string plotStyle, bool includeByBlockByLayer)
    {
        return HostDialogs.PlotStyle(ref plotStyle, includeByBlockByLayer) ? 1 : 0;
    }

    internal static int zcedLayerTransparencyDialog(ref uint percent)
    {
        return HostDialogs.Transparency(ref percent) ? 1 : 0;
    }

    internal static int zcedGetFileNavDialog(string title, string defaultName, string extension, string dialogName, int flags, out string[] files)
    {
        return HostDialogs.FileNav(title ?? "", defaultName ?? "", extension ?? "", dialogName ?? "", flags, out files) ? 1 : 0;
    }
}

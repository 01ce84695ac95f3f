// Stand-in for the host library the tool palette wrappers call as MFCMIFC80: the tool-catalog
// engine's (ZcTc) functions of catalog sets and stock tools.
using System;

internal unsafe partial class MFCMIFC80
{
    private static HostCatalogSet Set(ZcTcCatalogSet* p)
    {
        return p == null ? null : (HostCatalogSet)NativeHeap.State(*(IntPtr*)p);
    }

    private static HostCatalogItem StockTool(ZcTcStockTool* p)
    {
        HostCatalogItem item = HostCatalogItem.From(p);
        return item != null && item.Type == ZcTc.CatalogItemType.kItemStockTool ? item : null;
    }

    internal static ZcTcScheme* gpk(ZcTcCatalogSet* set)
    {
        return Set(set) == null ? null : Set(set).Scheme.Native;
    }

    internal static int gpm(ZcTcCatalogSet* set, sbyte* buffer, int size)
    {
        return Set(set) == null ? 0 : HostToolCatalog.Copy(Set(set).Folder, buffer, size);
    }

    internal static int gpn(ZcTcCatalogSet* set, uint loadFlags)
    {
        return Set(set) != null && Set(set).Load(loadFlags) ? 1 : 0;
    }

    /// <summary>
    /// By default with the links.
    /// </summary>
    internal static int gpn(ZcTcCatalogSet* set)
    {
        return gpn(set, HostToolCatalog.LoadLinks);
    }

    internal static int gpo(ZcTcCatalogSet* set, uint saveFlags)
    {
        return Set(set) != null && Set(set).Save(saveFlags) ? 1 : 0;
    }

    internal static int gpo(ZcTcCatalogSet* set)
    {
        return gpo(set, HostToolCatalog.SaveLinksAsLinks);
    }

    internal static int gpp(ZcTcCatalogSet* set)
    {
        if (Set(set) == null)
        {
            return 0;
        }
        Set(set).Unload();
        return 1;
    }

    internal static int grg(ZcTcStockTool* stockTool, sbyte* buffer, int size)
    {
        return StockTool(stockTool) == null ? 0 : HostToolCatalog.Copy(StockTool(stockTool).Text("ModuleFileName"), buffer, size);
    }

    internal static int gri(ZcTcStockTool* stockTool, sbyte* buffer, int size)
    {
        return StockTool(stockTool) == null ? 0 : HostToolCatalog.Copy(StockTool(stockTool).Text("ModuleInstallUrl"), buffer, size);
    }

    internal static int grk(ZcTcStockTool* stockTool, sbyte* buffer, int size)
    {
        return StockTool(stockTool) == null ? 0 : HostToolCatalog.Copy(StockTool(stockTool).Text("ModuleInstallArguments"), buffer, size);
    }

    /// <summary>
    /// A new tool made from the stock tool, owned by the caller.
    /// </summary>
    internal static ZcTcTool* grl(ZcTcStockTool* stockTool, int setDefaults)
    {
        return StockTool(stockTool) == null ? null : (ZcTcTool*)StockTool(stockTool).CreateTool(setDefaults != 0).Native;
    }
}

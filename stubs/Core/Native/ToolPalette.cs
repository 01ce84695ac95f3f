// Stand-ins for the native structs of the host's tool-catalog engine (ZcTc) that the tool palette
// wrappers point to, and for the layer's native tool reactor, which forwards the engine's tool
// notifications to ToolReactorManager's fire methods. Every item type shares one layout: the state
// handle of its HostCatalogItem.
using System;
using System.Linq;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Windows.ToolPalette;

public struct HBITMAP__ { }
public struct ZcTcCategory { }
public struct ZcTcCatalog { }
public struct ZcTcPackage { }
public struct ZcTcStockTool { }
public struct ZcTcImage { }
public struct ZcTcImageList { }

public unsafe struct ZcTcManager
{
    private IntPtr m_state;

    private HostToolCatalog Host { get { return (HostToolCatalog)NativeHeap.State(m_state); } }

    public int load(uint catalogTypes, uint loadFlags) { return Host.Default.Load(catalogTypes, loadFlags) ? 1 : 0; }
    public int save(uint catalogTypes, uint saveFlags) { return Host.Default.Save(catalogTypes, saveFlags) ? 1 : 0; }
    public int unload(uint catalogTypes) { return Host.Default.Unload(catalogTypes) ? 1 : 0; }

    /// <summary>
    /// The loaded shape catalog; null until the shape catalog is loaded.
    /// </summary>
    public ZcTcCatalog* getShapeCatalog()
    {
        HostCatalogSet shapes = Host.Default.Set(HostToolCatalog.ShapeType);
        return shapes.Catalogs.Count == 0 ? null : (ZcTcCatalog*)shapes.Catalogs[0].Native;
    }

    public int getShapeCatalogPath(char* buffer, int size) { return HostToolCatalog.Copy(Host.Default.Set(HostToolCatalog.ShapeType).ShapeCatalogFile, buffer, size); }
    public int getStockToolCatalogPath(char* buffer, int size) { return HostToolCatalog.Copy(Host.Default.Set(HostToolCatalog.StockToolType).Folder, buffer, size); }
    public int getPath(char* buffer, int size) { return HostToolCatalog.Copy(Host.Default.Set(HostToolCatalog.CatalogType).Folder, buffer, size); }

    public ZcTcSchemeArray getSchemes() { return new ZcTcSchemeArray(Host.Schemes.Select(s => (IntPtr)s.Native).ToArray()); }

    public int removeScheme(ZcTcScheme* scheme)
    {
        return scheme != null && Host.RemoveScheme((HostToolScheme)NativeHeap.State(*(IntPtr*)scheme)) ? 1 : 0;
    }

    /// <summary>
    /// The default scheme's catalog set of the type (a CatalogTypeFlags bit).
    /// </summary>
    public ZcTcCatalogSet* getCatalogSet(uint catalogType)
    {
        HostCatalogSet set = Host.Default.Set(catalogType);
        return set == null ? null : set.Native;
    }
}

/// <summary>
/// The engine's array of schemes, as getSchemes returns it by value.
/// </summary>
public unsafe struct ZcTcSchemeArray
{
    private readonly IntPtr[] m_schemes;

    internal ZcTcSchemeArray(IntPtr[] schemes)
    {
        m_schemes = schemes;
    }

    public int length() { return m_schemes.Length; }

    public ZcTcScheme* this[int index]
    {
        get { return (ZcTcScheme*)m_schemes[index]; }
    }
}

public unsafe struct ZcTcScheme
{
    private IntPtr m_state;

    private HostToolScheme Host { get { return (HostToolScheme)NativeHeap.State(m_state); } }

    public char* nameLocalized() { return Host.NameLocalized; }
}

public unsafe struct ZcTcCatalogSet
{
    private IntPtr m_state;

    private HostCatalogSet Host { get { return (HostCatalogSet)NativeHeap.State(m_state); } }

    public int getCatalogCount() { return Host.Catalogs.Count; }

    public ZcTcCatalogItem* getCatalog(int index)
    {
        return index >= 0 && index < Host.Catalogs.Count ? Host.Catalogs[index].Native : null;
    }

    public ZcTcCatalogItem* findCatalog(Guid id)
    {
        HostCatalogItem catalog = Host.Catalogs.FirstOrDefault(c => c.Id == id);
        return catalog == null ? null : catalog.Native;
    }

    public int removeCatalog(ZcTcCatalogItem* catalog)
    {
        HostCatalogItem item = HostCatalogItem.From(catalog);
        return item != null && Host.Remove(item) ? 1 : 0;
    }
}

public unsafe struct ZcTcCatalogItem
{
    private IntPtr m_state;

    private HostCatalogItem Host { get { return (HostCatalogItem)NativeHeap.State(m_state); } }

    public Guid getID() { return Host.Id; }
    public ZcTc.CatalogItemType getType() { return Host.Type; }
}

/// <summary>
/// A tool: its type, its flyout (a package of shape tools, one of them current) and its stock tool.
/// </summary>
public unsafe struct ZcTcTool
{
    private IntPtr m_state;

    private HostCatalogItem Host { get { fixed (ZcTcTool* self = &this) { return HostCatalogItem.From(self); } } }

    public int enableFlyout(int enable)
    {
        HostCatalogItem tool = Host;
        if (tool == null || tool.IsReadOnly)
        {
            return 0;
        }
        tool.Flyout = enable != 0;
        return 1;
    }

    public int isFlyoutEnabled() { return Host != null && Host.Flyout ? 1 : 0; }

    public ZcTcPackage* getShapePackage()
    {
        HostCatalogItem package = Host == null ? null : HostToolCatalog.Instance.Find(Host.ShapePackage);
        return package == null ? null : (ZcTcPackage*)package.Native;
    }

    /// <summary>
    /// Only a package or palette can hold a flyout's shapes; a current shape not in the new package
    /// gives way to the package's first tool.
    /// </summary>
    public int setShapePackage(ZcTcCatalogItem* package)
    {
        HostCatalogItem tool = Host;
        HostCatalogItem shapes = HostCatalogItem.From(package);
        if (tool == null || tool.IsReadOnly || shapes == null || (shapes.Type != ZcTc.CatalogItemType.kItemPackage && shapes.Type != ZcTc.CatalogItemType.kItemPalette))
        {
            return 0;
        }
        tool.ShapePackage = shapes.Id;
        if (!shapes.Children.Any(c => c.Id == tool.CurrentShape))
        {
            HostCatalogItem first = shapes.Children.FirstOrDefault(c => c.Type == ZcTc.CatalogItemType.kItemTool);
            tool.CurrentShape = first == null ? Guid.Empty : first.Id;
        }
        return 1;
    }

    /// <summary>
    /// The current shape, else the shape package's first tool; null without a shape package.
    /// </summary>
    public ZcTcTool* getCurrentShape()
    {
        HostCatalogItem tool = Host;
        HostCatalogItem shapes = tool == null ? null : HostToolCatalog.Instance.Find(tool.ShapePackage);
        if (shapes == null)
        {
            return null;
        }
        HostCatalogItem shape = shapes.Children.FirstOrDefault(c => c.Id == tool.CurrentShape) ?? shapes.Children.FirstOrDefault(c => c.Type == ZcTc.CatalogItemType.kItemTool);
        return shape == null ? null : (ZcTcTool*)shape.Native;
    }

    /// <summary>
    /// The shape must be a tool of the tool's shape package.
    /// </summary>
    public int setCurrentShape(ZcTcTool* shape)
    {
        HostCatalogItem tool = Host;
        HostCatalogItem item = HostCatalogItem.From(shape);
        HostCatalogItem shapes = tool == null ? null : HostToolCatalog.Instance.Find(tool.ShapePackage);
        if (tool == null || tool.IsReadOnly || item == null || shapes == null || item.Parent != shapes || item.Type != ZcTc.CatalogItemType.kItemTool)
        {
            return 0;
        }
        tool.CurrentShape = item.Id;
        return 1;
    }

    public ZcTc.ToolType getToolType() { return Host.ToolType; }

    public int setToolType(ZcTc.ToolType type)
    {
        HostCatalogItem tool = Host;
        if (tool == null || tool.IsReadOnly || !Enum.IsDefined(typeof(ZcTc.ToolType), type))
        {
            return 0;
        }
        tool.ToolType = type;
        return 1;
    }

    /// <summary>
    /// The file of the catalog that holds the tool's stock tool; fails when that stock tool is not
    /// loaded.
    /// </summary>
    public int getStockPath(char* buffer, int size)
    {
        HostCatalogItem stock = Host == null ? null : HostToolCatalog.Instance.Find(Host.StockTool);
        return stock == null ? 0 : HostToolCatalog.Copy(stock.Link ?? stock.Root.LocalFile, buffer, size);
    }

    public ZcTcStockTool* getStockTool()
    {
        HostCatalogItem stock = Host == null ? null : HostToolCatalog.Instance.Find(Host.StockTool);
        return stock == null || stock.Type != ZcTc.CatalogItemType.kItemStockTool ? null : (ZcTcStockTool*)stock.Native;
    }
}

/// <summary>
/// The layer's native tool reactor: it registers with the engine, forwards the engine's tool
/// notifications to the ToolReactorManager, and asks the engine to run tools for it.
/// </summary>
public unsafe struct ZcTcToolReactorImpl
{
    private IntPtr m_state;

    internal ZcTcToolReactorImpl* Initialize(ToolReactorManager owner)
    {
        HostToolCatalog engine = HostToolCatalog.Instance;
        engine.ToolPicked += (tool, keyState, operation, index) => HostReactor.Forward(() => owner.firePickEvent(Info(tool), keyState, (TPOperationFlag)operation, index));
        engine.ToolDragged += (tool, keyState) => HostReactor.Forward(() => owner.fireDragEvent(Info(tool), keyState, TPOperationFlag.Drag));
        engine.ToolDropped += point => HostReactor.Forward(() => owner.fireDropPointEvent(point));
        fixed (ZcTcToolReactorImpl* self = &this)
        {
            NativeHeap.Construct(self, owner);
            return self;
        }
    }

    private static ValueType Info(HostCatalogItem tool)
    {
        ToolItemInfo info = new ToolItemInfo();
        info.ItemId = tool.Id;
        info.Name = tool.Text("Name");
        info.Description = tool.Text("Description");
        return info;
    }

    public int invokeToolPick(Guid itemId, uint keyState) { return HostToolCatalog.Instance.Pick(itemId, keyState, (int)TPOperationFlag.Pick, -1) ? 1 : 0; }
    public int invokeToolDrag(Guid itemId, uint keyState, Point3d point) { return HostToolCatalog.Instance.Drag(itemId, keyState, point) ? 1 : 0; }
    public int invokeToolContextMenu(Guid itemId, int index) { return HostToolCatalog.Instance.Pick(itemId, 0, (int)TPOperationFlag.ContextMenu, index) ? 1 : 0; }
}

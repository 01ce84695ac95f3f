// Stand-in for the host's tool-catalog engine (ZcTc): the manager with its schemes, each scheme's
// catalog sets (catalogs, stock tool catalogs, shape catalog), which load and save their catalogs as
// files under the scheme's folder, and the running of tools for the tool reactors.
//
// The catalog path (the default scheme's folder) is the environment variable
// ZALDELIX_TOOLPALETTEPATH, else <application data>/EvnoTec/ZaldeLix/ToolPalette. A scheme's folder
// holds its catalogs (*.ztc files whose root element is a Catalog or Category), StockTools/ its stock
// tool catalogs and Shapes/ShapeCatalog.ztc its shape catalog. Each folder under <catalog
// path>/Schemes/ is one more scheme, named after the folder. HostCatalogItem describes the file format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using EvnoTec.ZaldeLix.Geometry;

internal sealed unsafe class HostToolCatalog
{
    public const string Extension = ".ztc";
    public const string DefaultSchemeName = "ZCAD";

    /// <summary>
    /// Catalog type bits, as CatalogTypeFlags gives them.
    /// </summary>
    public const uint CatalogType = 1, StockToolType = 2, ShapeType = 4;

    /// <summary>
    /// Load and save flag bits, as LoadFlags and SaveFlags give them.
    /// </summary>
    public const uint LoadLinks = 1, LoadImages = 2;
    public const uint SaveLinksAsLinks = 1, SaveLinksAsEmbedded = 2, SaveImages = 4, SaveOverlayImages = 16, SaveAnsi = 32;

    private static HostToolCatalog s_instance;

    public readonly string Root;
    public readonly List<HostToolScheme> Schemes = new List<HostToolScheme>();
    public readonly ZcTcManager* Native;

    /// <summary>
    /// The engine runs a tool: picked (operation 1) or chosen from its context menu (operation 4,
    /// with the menu index), dragged, and dropped at a point in the drawing.
    /// </summary>
    public event Action<HostCatalogItem, uint, int, int> ToolPicked;
    public event Action<HostCatalogItem, uint> ToolDragged;
    public event Action<Point3d> ToolDropped;

    public static HostToolCatalog Instance
    {
        get { return s_instance ?? (s_instance = new HostToolCatalog()); }
    }

    private HostToolCatalog()
    {
        string path = Environment.GetEnvironmentVariable("ZALDELIX_TOOLPALETTEPATH");
        Root = Path.GetFullPath(string.IsNullOrEmpty(path)
            ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "EvnoTec", "ZaldeLix", "ToolPalette")
            : path);
        Schemes.Add(new HostToolScheme(DefaultSchemeName, Root));
        string schemes = Path.Combine(Root, "Schemes");
        if (Directory.Exists(schemes))
        {
            foreach (string folder in Directory.GetDirectories(schemes).OrderBy(f => f, StringComparer.Ordinal))
            {
                Schemes.Add(new HostToolScheme(Path.GetFileName(folder), folder));
            }
        }
        Native = (ZcTcManager*)NativeHeap.Alloc(this, 8);
    }

    /// <summary>
    /// The application's own scheme, whose catalogs the manager loads and saves; it cannot be removed.
    /// </summary>
    public HostToolScheme Default
    {
        get { return Schemes[0]; }
    }

    public bool RemoveScheme(HostToolScheme scheme)
    {
        if (scheme == Default || !Schemes.Remove(scheme))
        {
            return false;
        }
        scheme.Unload(CatalogType | StockToolType | ShapeType);
        return true;
    }

    /// <summary>
    /// The loaded item with the ID, in any scheme's catalogs; null if none.
    /// </summary>
    public HostCatalogItem Find(Guid id)
    {
        foreach (HostToolScheme scheme in Schemes)
        {
            foreach (HostCatalogSet set in scheme.Sets)
            {
                foreach (HostCatalogItem catalog in set.Catalogs)
                {
                    HostCatalogItem item = catalog.Find(id);
                    if (item != null)
                    {
                        return item;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Only tools run; false for an ID that names no loaded tool.
    /// </summary>
    public bool Pick(Guid id, uint keyState, int operation, int index)
    {
        HostCatalogItem tool = Find(id);
        if (tool == null || tool.Type != ZcTc.CatalogItemType.kItemTool)
        {
            return false;
        }
        ToolPicked?.Invoke(tool, keyState, operation, index);
        return true;
    }

    public bool Drag(Guid id, uint keyState, Point3d point)
    {
        HostCatalogItem tool = Find(id);
        if (tool == null || tool.Type != ZcTc.CatalogItemType.kItemTool)
        {
            return false;
        }
        ToolDragged?.Invoke(tool, keyState);
        ToolDropped?.Invoke(point);
        return true;
    }

    /// <summary>
    /// Writes a string into a caller's buffer of chars in the code page the layer reads it with;
    /// 0 if it does not fit with its terminator.
    /// </summary>
    public static int Copy(string value, sbyte* buffer, long size)
    {
        byte[] bytes = Encoding.Default.GetBytes(value ?? "");
        if (buffer == null || bytes.Length + 1 > size)
        {
            return 0;
        }
        Marshal.Copy(bytes, 0, (IntPtr)buffer, bytes.Length);
        buffer[bytes.Length] = 0;
        return 1;
    }

    /// <summary>
    /// Writes a string into a caller's buffer of wide chars; 0 if it does not fit with its terminator.
    /// </summary>
    public static int Copy(string value, char* buffer, int size)
    {
        value = value ?? "";
        if (buffer == null || value.Length + 1 > size)
        {
            return 0;
        }
        for (int i = 0; i < value.Length; i++)
        {
            buffer[i] = value[i];
        }
        buffer[value.Length] = '\0';
        return 1;
    }
}

/// <summary>
/// A scheme: a named group of catalog sets, one for each catalog type, under the scheme's folder.
/// </summary>
internal sealed unsafe class HostToolScheme
{
    public readonly string Name;
    public readonly HostCatalogSet[] Sets;
    public readonly ZcTcScheme* Native;

    /// <summary>
    /// The localized name as the engine hands it out: a wide string that lives as long as the scheme.
    /// </summary>
    public readonly char* NameLocalized;

    public HostToolScheme(string name, string folder)
    {
        Name = name;
        Sets = new[]
        {
            new HostCatalogSet(this, HostToolCatalog.CatalogType, folder),
            new HostCatalogSet(this, HostToolCatalog.StockToolType, Path.Combine(folder, "StockTools")),
            new HostCatalogSet(this, HostToolCatalog.ShapeType, Path.Combine(folder, "Shapes")),
        };
        NameLocalized = (char*)Marshal.StringToHGlobalUni(name);
        Native = (ZcTcScheme*)NativeHeap.Alloc(this, 8);
    }

    public HostCatalogSet Set(uint type)
    {
        return Sets.FirstOrDefault(s => s.Type == type);
    }

    public bool Load(uint types, uint flags)
    {
        bool ok = true;
        foreach (HostCatalogSet set in Sets.Where(s => (types & s.Type) != 0))
        {
            ok &= set.Load(flags);
        }
        return ok;
    }

    public bool Save(uint types, uint flags)
    {
        bool ok = true;
        foreach (HostCatalogSet set in Sets.Where(s => (types & s.Type) != 0))
        {
            ok &= set.Save(flags);
        }
        return ok;
    }

    public bool Unload(uint types)
    {
        foreach (HostCatalogSet set in Sets.Where(s => (types & s.Type) != 0))
        {
            set.Unload();
        }
        return true;
    }
}

/// <summary>
/// The catalogs of one type in a scheme, loaded from the set's folder: every catalog file there, or
/// for the shape set the one shape catalog file.
/// </summary>
internal sealed unsafe class HostCatalogSet
{
    public readonly HostToolScheme Scheme;
    public readonly uint Type;
    public readonly string Folder;
    public readonly List<HostCatalogItem> Catalogs = new List<HostCatalogItem>();
    public readonly ZcTcCatalogSet* Native;

    public HostCatalogSet(HostToolScheme scheme, uint type, string folder)
    {
        Scheme = scheme;
        Type = type;
        Folder = folder;
        Native = (ZcTcCatalogSet*)NativeHeap.Alloc(this, 8);
    }

    public string ShapeCatalogFile
    {
        get { return Path.Combine(Folder, "ShapeCatalog" + HostToolCatalog.Extension); }
    }

    /// <summary>
    /// Loads the files not loaded yet (a loaded catalog keeps its unsaved changes); a file that
    /// cannot be read or parsed fails the load, and the others still load.
    /// </summary>
    public bool Load(uint flags)
    {
        string[] files;
        if (Type == HostToolCatalog.ShapeType)
        {
            files = File.Exists(ShapeCatalogFile) ? new[] { ShapeCatalogFile } : new string[0];
        }
        else
        {
            files = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*" + HostToolCatalog.Extension).OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
        }
        bool ok = true;
        foreach (string file in files)
        {
            string path = Path.GetFullPath(file);
            if (Catalogs.Any(c => c.File == path))
            {
                continue;
            }
            try
            {
                XElement root = XDocument.Load(path).Root;
                ZcTc.CatalogItemType type = HostCatalogItem.TypeOf(root.Name.LocalName);
                if (type != ZcTc.CatalogItemType.kItemCatalog && type != ZcTc.CatalogItemType.kItemCategory)
                {
                    continue;
                }
                HostCatalogItem catalog = HostCatalogItem.FromXml(root, Path.GetDirectoryName(path));
                catalog.File = path;
                catalog.Set = this;
                if ((File.GetAttributes(path) & FileAttributes.ReadOnly) != 0)
                {
                    catalog.Access = ZcTc.AccessRight.kAccessReadOnlyFile;
                }
                Catalogs.Add(catalog);
                if ((flags & HostToolCatalog.LoadLinks) != 0)
                {
                    ok &= catalog.LoadLinks();
                }
                if ((flags & HostToolCatalog.LoadImages) != 0)
                {
                    catalog.LoadImages();
                }
                catalog.AutoRefreshAll();
            }
            catch (Exception e) when (e is XmlException || e is IOException || e is UnauthorizedAccessException || e is FormatException || e is ArgumentException)
            {
                ok = false;
            }
        }
        return ok;
    }

    /// <summary>
    /// Writes each catalog to its file (a new one to the set's folder, named after it); read-only
    /// catalogs are not written.
    /// </summary>
    public bool Save(uint flags)
    {
        bool ok = true;
        foreach (HostCatalogItem catalog in Catalogs)
        {
            if (catalog.IsReadOnly)
            {
                continue;
            }
            string file = catalog.File ?? Path.Combine(Folder, catalog.Text("Name") + HostToolCatalog.Extension);
            if (catalog.SaveTo(file, flags))
            {
                catalog.File = Path.GetFullPath(file);
            }
            else
            {
                ok = false;
            }
        }
        return ok;
    }

    public void Unload()
    {
        foreach (HostCatalogItem catalog in Catalogs)
        {
            catalog.MarkDeleted();
        }
        Catalogs.Clear();
    }

    public bool Remove(HostCatalogItem catalog)
    {
        if (!Catalogs.Remove(catalog))
        {
            return false;
        }
        catalog.Set = null;
        return true;
    }
}

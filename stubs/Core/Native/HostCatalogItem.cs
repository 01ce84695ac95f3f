// Stand-in for the tool-catalog engine's catalog items: a tree of catalogs, categories, packages,
// palettes, tools and stock tools, each keyed by its ID, with its metadata, images, links and
// children, read from and written to the engine's catalog files.
//
// File format (XML; the element name is the item type: Catalog, Category, Package, Palette, Tool,
// StockTool; relative paths are relative to the file's folder):
//   <Catalog ID="{guid}" Name="" Description="" ToolTip="" Keywords="" Url="" SourceUrl=""
//            AccessRight="Read|ReadWrite|ReadOnlyFile" ItemOptions="0" AutoRefresh="false">
//     <Publisher Name="" Email="" Country="" Description="" Url="" />
//     <ParentDocument Name="" Description="" Url="" />
//     <HelpInfo File="" Command="" Data="" />
//     <TargetProduct Name="" Locale="" MinVersion="" MaxVersion="" />      (any number)
//     <Image File="a.png" DarkFile="a-dark.png" />                         (the image list)
//     <OverlayImage File="" DarkFile="" />
//     <Palette ID="{guid}" Name="" Link="Palettes/p.ztc" />                (a link: its content is the
//                                                                           root element of that file)
//     <Palette ID="{guid}" Name="">
//       <Tool ID="{guid}" Name="" ToolType="Normal|Flyout|Text|Separator" Flyout="true"
//             ShapePackage="{guid}" CurrentShape="{guid}" StockTool="{guid}"><Data>...</Data></Tool>
//     </Palette>
//     <StockTool ID="{guid}" Name="" ModuleFileName="" ModuleInstallUrl="" ModuleInstallArguments="">
//       <Data>default tool properties</Data>
//     </StockTool>
//   </Catalog>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

internal sealed unsafe class HostCatalogItem
{
    private static readonly string[] s_textAttributes = { "Name", "Description", "ToolTip", "Keywords", "Url", "SourceUrl", "ModuleFileName", "ModuleInstallUrl", "ModuleInstallArguments" };
    private static readonly string[][] s_textElements =
    {
        new[] { "Publisher", "Name", "Email", "Country", "Description", "Url" },
        new[] { "ParentDocument", "Name", "Description", "Url" },
        new[] { "HelpInfo", "File", "Command", "Data" },
    };

    public readonly ZcTc.CatalogItemType Type;
    public Guid Id;
    public HostCatalogItem Parent;
    public readonly List<HostCatalogItem> Children = new List<HostCatalogItem>();

    /// <summary>
    /// The texts, keyed by attribute name, or element.attribute for the publisher, parent document
    /// and help info.
    /// </summary>
    private readonly Dictionary<string, string> m_texts = new Dictionary<string, string>();

    public ZcTc.AccessRight Access = ZcTc.AccessRight.kAccessReadWrite;
    public int Options;
    public bool AutoRefresh;
    public bool Refreshed;
    public readonly List<XElement> TargetProducts = new List<XElement>();
    public readonly HostToolImageList Images = new HostToolImageList();
    public HostToolImage Overlay;
    public HostToolImage OverlayDark;
    public XElement Data;

    /// <summary>
    /// The linked file of a link item (full path), and whether its content has been read.
    /// </summary>
    public string Link;
    public bool LinkLoaded;

    /// <summary>
    /// The file a catalog was loaded from, and its catalog set.
    /// </summary>
    public string File;
    public HostCatalogSet Set;

    public ZcTc.ToolType ToolType = ZcTc.ToolType.kToolNormal;
    public bool Flyout;
    public Guid ShapePackage;
    public Guid CurrentShape;
    public Guid StockTool;

    /// <summary>
    /// Deleted or unloaded: the native object stays allocated for wrappers that still hold it, but
    /// every call on it fails.
    /// </summary>
    public bool Deleted;

    private ZcTcCatalogItem* m_native;

    public HostCatalogItem(ZcTc.CatalogItemType type)
    {
        Type = type;
        Id = Guid.NewGuid();
    }

    public ZcTcCatalogItem* Native
    {
        get
        {
            if (m_native == null)
            {
                m_native = (ZcTcCatalogItem*)NativeHeap.Alloc(this, 8);
            }
            return m_native;
        }
    }

    public static HostCatalogItem From(void* p)
    {
        HostCatalogItem item = p == null ? null : (HostCatalogItem)NativeHeap.State(*(IntPtr*)p);
        return item == null || item.Deleted ? null : item;
    }

    public static ZcTc.CatalogItemType TypeOf(string elementName)
    {
        ZcTc.CatalogItemType type;
        return Enum.TryParse("kItem" + elementName, false, out type) && type != ZcTc.CatalogItemType.kItemUnknown ? type : ZcTc.CatalogItemType.kItemUnknown;
    }

    public string Text(string key)
    {
        string value;
        return m_texts.TryGetValue(key, out value) ? value : "";
    }

    public bool IsReadOnly
    {
        get { return Access != ZcTc.AccessRight.kAccessReadWrite || (Parent != null && Parent.IsReadOnly); }
    }

    public HostCatalogItem Root
    {
        get { return Parent == null ? this : Parent.Root; }
    }

    public IEnumerable<HostCatalogItem> SelfAndDescendants()
    {
        yield return this;
        foreach (HostCatalogItem child in Children)
        {
            foreach (HostCatalogItem item in child.SelfAndDescendants())
            {
                yield return item;
            }
        }
    }

    public HostCatalogItem Find(Guid id)
    {
        return SelfAndDescendants().FirstOrDefault(i => i.Id == id);
    }

    /// <summary>
    /// The file the item's data lives in: its linked file, its catalog file, else none.
    /// </summary>
    public string LocalFile
    {
        get { return Link ?? File ?? ""; }
    }

    /// <summary>
    /// The folder the item's relative paths resolve against: that of the nearest file holding it.
    /// </summary>
    public string ReferenceFolder
    {
        get
        {
            if (Link != null || File != null)
            {
                return Path.GetDirectoryName(LocalFile);
            }
            if (Parent != null)
            {
                return Parent.ReferenceFolder;
            }
            return Set != null ? Set.Folder : HostToolCatalog.Instance.Root;
        }
    }

    public HostToolScheme Scheme
    {
        get { return Root.Set != null ? Root.Set.Scheme : null; }
    }

    // ---------------------------------------------------------------- the tree

    /// <summary>
    /// Tools and stock tools have no children; an item with a parent must be detached first, and an
    /// item cannot go below itself. Read-only items refuse changes.
    /// </summary>
    public bool CanTake(HostCatalogItem child)
    {
        return child != null && !IsReadOnly && child.Parent == null && child.Set == null
            && Type != ZcTc.CatalogItemType.kItemTool && Type != ZcTc.CatalogItemType.kItemStockTool
            && !child.SelfAndDescendants().Contains(this);
    }

    public int Insert(int index, HostCatalogItem child)
    {
        if (!CanTake(child) || index < 0 || index > Children.Count)
        {
            return -1;
        }
        Children.Insert(index, child);
        child.Parent = this;
        return index;
    }

    public bool Detach(HostCatalogItem child)
    {
        if (child == null || IsReadOnly || !Children.Remove(child))
        {
            return false;
        }
        child.Parent = null;
        return true;
    }

    public bool Delete(HostCatalogItem child)
    {
        if (!Detach(child))
        {
            return false;
        }
        child.MarkDeleted();
        return true;
    }

    public void MarkDeleted()
    {
        foreach (HostCatalogItem item in SelfAndDescendants())
        {
            item.Deleted = true;
        }
    }

    public void AssignNewId(bool recursive)
    {
        foreach (HostCatalogItem item in recursive ? SelfAndDescendants() : new[] { this })
        {
            item.Id = Guid.NewGuid();
        }
    }

    public int ChildCount(ZcTc.CatalogItemType type)
    {
        return Children.Count(c => (c.Type & type) != 0);
    }

    // ---------------------------------------------------------------- links, images, refresh

    /// <summary>
    /// Reads the linked file's content into the item; the item keeps its ID.
    /// </summary>
    public bool LoadLink()
    {
        if (Link == null)
        {
            return false;
        }
        try
        {
            ReadContent(XDocument.Load(Link).Root, Path.GetDirectoryName(Link));
        }
        catch (Exception e) when (e is System.Xml.XmlException || e is IOException || e is UnauthorizedAccessException || e is FormatException || e is ArgumentException)
        {
            return false;
        }
        LinkLoaded = true;
        return true;
    }

    /// <summary>
    /// Loads every link below the item, links within linked files too; a file linked from its own
    /// content is read once.
    /// </summary>
    public bool LoadLinks()
    {
        bool ok = true;
        HashSet<string> read = new HashSet<string>();
        Queue<HostCatalogItem> pending = new Queue<HostCatalogItem>(SelfAndDescendants());
        while (pending.Count != 0)
        {
            HostCatalogItem item = pending.Dequeue();
            if (item.Link != null && !item.LinkLoaded && read.Add(item.Link))
            {
                ok &= item.LoadLink();
                foreach (HostCatalogItem child in item.Children.SelectMany(c => c.SelfAndDescendants()))
                {
                    pending.Enqueue(child);
                }
            }
        }
        return ok;
    }

    public void LoadImages()
    {
        foreach (HostCatalogItem item in SelfAndDescendants())
        {
            foreach (HostToolImage image in item.Images.Entries.SelectMany(e => e).Concat(new[] { item.Overlay, item.OverlayDark }))
            {
                if (image != null && image.File != null)
                {
                    image.Load();
                }
            }
        }
    }

    /// <summary>
    /// The source a refresh reads: the file of the SourceUrl, else the linked file.
    /// </summary>
    private string RefreshSource
    {
        get
        {
            string source = Text("SourceUrl");
            if (source.Length != 0)
            {
                Uri uri;
                if (Uri.TryCreate(source, UriKind.Absolute, out uri) && uri.IsFile)
                {
                    source = uri.LocalPath;
                }
                else if (!Path.IsPathRooted(source))
                {
                    source = Path.Combine(ReferenceFolder, source);
                }
                return System.IO.File.Exists(source) ? source : null;
            }
            return Link != null && System.IO.File.Exists(Link) ? Link : null;
        }
    }

    public bool CanRefresh
    {
        get { return RefreshSource != null; }
    }

    /// <summary>
    /// Reads the item again from its source: the element with the item's ID there, else the
    /// source's root element. The item keeps its source.
    /// </summary>
    public bool Refresh()
    {
        string source = RefreshSource;
        Refreshed = false;
        if (source == null)
        {
            return false;
        }
        try
        {
            XElement root = XDocument.Load(source).Root;
            XElement element = root.DescendantsAndSelf().FirstOrDefault(e => (string)e.Attribute("ID") != null && Guid.Parse((string)e.Attribute("ID")) == Id) ?? root;
            string sourceUrl = Text("SourceUrl");
            ReadContent(element, Path.GetDirectoryName(source));
            if (Text("SourceUrl").Length == 0 && sourceUrl.Length != 0)
            {
                m_texts["SourceUrl"] = sourceUrl;
            }
        }
        catch (Exception e) when (e is System.Xml.XmlException || e is IOException || e is UnauthorizedAccessException || e is FormatException || e is ArgumentException)
        {
            return false;
        }
        Refreshed = true;
        return true;
    }

    public void AutoRefreshAll()
    {
        foreach (HostCatalogItem item in SelfAndDescendants().Where(i => i.AutoRefresh).ToList())
        {
            item.Refresh();
        }
    }

    /// <summary>
    /// Deletes the files of the item's images (or overlay images, or linked file) from disk, and of
    /// its children's when recursive; the images stay in memory.
    /// </summary>
    public bool DeleteFiles(bool recursive, bool images, bool overlays, bool links)
    {
        try
        {
            foreach (HostCatalogItem item in recursive ? SelfAndDescendants() : new[] { this })
            {
                if (images)
                {
                    foreach (HostToolImage image in item.Images.Entries.SelectMany(e => e).Where(i => i != null))
                    {
                        image.DeleteFile();
                    }
                }
                if (overlays)
                {
                    item.Overlay?.DeleteFile();
                    item.OverlayDark?.DeleteFile();
                }
                if (links && item.Link != null && System.IO.File.Exists(item.Link))
                {
                    System.IO.File.Delete(item.Link);
                }
            }
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            return false;
        }
        return true;
    }

    // ---------------------------------------------------------------- stock tools

    /// <summary>
    /// A new tool, with no parent, made from this stock tool: its texts and images, with the stock
    /// tool's default data only when setDefaults.
    /// </summary>
    public HostCatalogItem CreateTool(bool setDefaults)
    {
        HostCatalogItem tool = new HostCatalogItem(ZcTc.CatalogItemType.kItemTool);
        foreach (KeyValuePair<string, string> text in m_texts.Where(t => !t.Key.StartsWith("Module", StringComparison.Ordinal)))
        {
            tool.m_texts[text.Key] = text.Value;
        }
        foreach (HostToolImage[] entry in Images.Entries)
        {
            tool.Images.Entries.Add(entry.Select(i => i?.Copy()).ToArray());
        }
        tool.StockTool = Id;
        tool.Data = setDefaults && Data != null ? new XElement(Data) : null;
        return tool;
    }

    // ---------------------------------------------------------------- reading

    public static HostCatalogItem FromXml(XElement element, string folder)
    {
        HostCatalogItem item = new HostCatalogItem(TypeOf(element.Name.LocalName));
        string id = (string)element.Attribute("ID");
        if (id != null)
        {
            item.Id = Guid.Parse(id);
        }
        string link = (string)element.Attribute("Link");
        if (link != null)
        {
            item.Link = Resolve(folder, link);
            item.ReadAttributes(element);
        }
        else
        {
            item.ReadContent(element, folder);
        }
        return item;
    }

    private void ReadAttributes(XElement element)
    {
        foreach (string name in s_textAttributes)
        {
            string value = (string)element.Attribute(name);
            if (value != null)
            {
                m_texts[name] = value;
            }
        }
    }

    /// <summary>
    /// Replaces the item's content (all but its ID, type and link) with the element's.
    /// </summary>
    private void ReadContent(XElement element, string folder)
    {
        foreach (HostCatalogItem child in Children)
        {
            child.Parent = null;
            child.MarkDeleted();
        }
        Children.Clear();
        m_texts.Clear();
        TargetProducts.Clear();
        Images.Entries.Clear();
        ReadAttributes(element);
        foreach (string[] names in s_textElements)
        {
            XElement part = element.Element(names[0]);
            for (int i = 1; part != null && i < names.Length; i++)
            {
                string value = (string)part.Attribute(names[i]);
                if (value != null)
                {
                    m_texts[names[0] + "." + names[i]] = value;
                }
            }
        }
        string access = (string)element.Attribute("AccessRight");
        Access = access == null ? ZcTc.AccessRight.kAccessReadWrite : (ZcTc.AccessRight)Enum.Parse(typeof(ZcTc.AccessRight), "kAccess" + access);
        Options = (int?)element.Attribute("ItemOptions") ?? 0;
        AutoRefresh = (bool?)element.Attribute("AutoRefresh") ?? false;
        string toolType = (string)element.Attribute("ToolType");
        ToolType = toolType == null ? ZcTc.ToolType.kToolNormal : (ZcTc.ToolType)Enum.Parse(typeof(ZcTc.ToolType), "kTool" + toolType);
        Flyout = (bool?)element.Attribute("Flyout") ?? false;
        ShapePackage = (Guid?)element.Attribute("ShapePackage") ?? Guid.Empty;
        CurrentShape = (Guid?)element.Attribute("CurrentShape") ?? Guid.Empty;
        StockTool = (Guid?)element.Attribute("StockTool") ?? Guid.Empty;
        Data = element.Element("Data") != null ? new XElement(element.Element("Data")) : null;
        TargetProducts.AddRange(element.Elements("TargetProduct").Select(e => new XElement(e)));
        foreach (XElement image in element.Elements("Image"))
        {
            Images.Entries.Add(new[] { HostToolImage.FromFile(Resolve(folder, (string)image.Attribute("File"))), HostToolImage.FromFile(Resolve(folder, (string)image.Attribute("DarkFile"))) });
        }
        XElement overlay = element.Element("OverlayImage");
        Overlay = overlay == null ? null : HostToolImage.FromFile(Resolve(folder, (string)overlay.Attribute("File")));
        OverlayDark = overlay == null ? null : HostToolImage.FromFile(Resolve(folder, (string)overlay.Attribute("DarkFile")));
        foreach (XElement childElement in element.Elements().Where(e => TypeOf(e.Name.LocalName) != ZcTc.CatalogItemType.kItemUnknown))
        {
            HostCatalogItem child = FromXml(childElement, folder);
            child.Parent = this;
            Children.Add(child);
        }
    }

    private static string Resolve(string folder, string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        return Path.GetFullPath(Path.IsPathRooted(path) ? path : Path.Combine(folder, path));
    }

    // ---------------------------------------------------------------- writing

    /// <summary>
    /// What a save writes besides the catalog's own XML: linked files and image files.
    /// </summary>
    public sealed class SaveContext
    {
        public uint Flags;
        public bool WriteFiles;
        public readonly List<Action> Writes = new List<Action>();

        public bool Has(uint flag)
        {
            return (Flags & flag) != 0;
        }
    }

    /// <summary>
    /// Writes the item to the file as a catalog file, with its linked files and images as the flags
    /// say; false if a file cannot be written.
    /// </summary>
    public bool SaveTo(string file, uint flags)
    {
        SaveContext context = new SaveContext { Flags = flags, WriteFiles = true };
        XElement element = ToXml(Path.GetDirectoryName(Path.GetFullPath(file)), context, true);
        context.Writes.Add(() => WriteDocument(file, element, flags));
        try
        {
            foreach (Action write in context.Writes)
            {
                write();
            }
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is System.Runtime.InteropServices.ExternalException)
        {
            return false;
        }
        return true;
    }

    private static void WriteDocument(string file, XElement element, uint flags)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
        Encoding encoding = (flags & HostToolCatalog.SaveAnsi) != 0 ? Encoding.Default : new UTF8Encoding(false);
        using (StreamWriter writer = new StreamWriter(file, false, encoding))
        {
            new XDocument(element).Save(writer);
        }
    }

    /// <summary>
    /// The item as XML. A loaded link is written as a link, its content going to the linked file,
    /// unless the flags ask for links to be embedded; an unloaded link is always written as a link.
    /// </summary>
    public XElement ToXml(string folder, SaveContext context, bool whole)
    {
        XElement element = new XElement(Type.ToString().Substring("kItem".Length), new XAttribute("ID", Id.ToString("B")));
        if (!whole && Link != null && (!LinkLoaded || !context.Has(HostToolCatalog.SaveLinksAsEmbedded)))
        {
            element.Add(new XAttribute("Link", Relative(folder, Link)));
            foreach (string name in s_textAttributes.Where(n => Text(n).Length != 0))
            {
                element.Add(new XAttribute(name, Text(name)));
            }
            if (LinkLoaded && context.WriteFiles)
            {
                string linkFile = Link;
                XElement content = ToXml(Path.GetDirectoryName(linkFile), context, true);
                context.Writes.Add(() => WriteDocument(linkFile, content, context.Flags));
            }
            return element;
        }
        foreach (string name in s_textAttributes.Where(n => Text(n).Length != 0))
        {
            element.Add(new XAttribute(name, Text(name)));
        }
        if (Access != ZcTc.AccessRight.kAccessReadWrite && Access != ZcTc.AccessRight.kAccessReadOnlyFile)
        {
            element.Add(new XAttribute("AccessRight", Access.ToString().Substring("kAccess".Length)));
        }
        if (Options != 0)
        {
            element.Add(new XAttribute("ItemOptions", Options));
        }
        if (AutoRefresh)
        {
            element.Add(new XAttribute("AutoRefresh", true));
        }
        if (Type == ZcTc.CatalogItemType.kItemTool)
        {
            element.Add(new XAttribute("ToolType", ToolType.ToString().Substring("kTool".Length)));
            if (Flyout)
            {
                element.Add(new XAttribute("Flyout", true));
            }
            AddGuid(element, "ShapePackage", ShapePackage);
            AddGuid(element, "CurrentShape", CurrentShape);
            AddGuid(element, "StockTool", StockTool);
        }
        foreach (string[] names in s_textElements)
        {
            XAttribute[] attributes = names.Skip(1).Where(n => Text(names[0] + "." + n).Length != 0).Select(n => new XAttribute(n, Text(names[0] + "." + n))).ToArray();
            if (attributes.Length != 0)
            {
                element.Add(new XElement(names[0], attributes));
            }
        }
        element.Add(TargetProducts.Select(t => new XElement(t)));
        for (int i = 0; i < Images.Entries.Count; i++)
        {
            XElement image = ImageXml("Image", Images.Entries[i][0], Images.Entries[i][1], "-" + i, folder, context, context.Has(HostToolCatalog.SaveImages));
            if (image != null)
            {
                element.Add(image);
            }
        }
        XElement overlay = ImageXml("OverlayImage", Overlay, OverlayDark, "-overlay", folder, context, context.Has(HostToolCatalog.SaveOverlayImages));
        if (overlay != null)
        {
            element.Add(overlay);
        }
        if (Data != null)
        {
            element.Add(new XElement(Data));
        }
        foreach (HostCatalogItem child in Children)
        {
            element.Add(child.ToXml(folder, context, false));
        }
        return element;
    }

    /// <summary>
    /// An image entry names the images' files. When the flag asks for images, pictures that have no
    /// file (set from a bitmap or converted) are written to Images/ next to the catalog.
    /// </summary>
    private XElement ImageXml(string name, HostToolImage light, HostToolImage dark, string suffix, string folder, SaveContext context, bool writeImages)
    {
        XElement element = new XElement(name);
        foreach (Tuple<string, HostToolImage, string> variant in new[] { Tuple.Create("File", light, ""), Tuple.Create("DarkFile", dark, "-dark") })
        {
            HostToolImage image = variant.Item2;
            if (image == null)
            {
                continue;
            }
            if (writeImages && context.WriteFiles && image.Bitmap != null && image.File == null)
            {
                string file = Path.Combine(folder, "Images", Id.ToString("N") + suffix + variant.Item3 + image.Extension);
                context.Writes.Add(() => image.SaveTo(file));
                element.Add(new XAttribute(variant.Item1, Relative(folder, file)));
            }
            else if (image.File != null)
            {
                element.Add(new XAttribute(variant.Item1, Relative(folder, image.File)));
            }
        }
        return element.HasAttributes ? element : null;
    }

    private static void AddGuid(XElement element, string name, Guid value)
    {
        if (value != Guid.Empty)
        {
            element.Add(new XAttribute(name, value.ToString("B")));
        }
    }

    private static string Relative(string folder, string path)
    {
        string prefix = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return path.StartsWith(prefix, StringComparison.Ordinal) ? path.Substring(prefix.Length) : path;
    }
}

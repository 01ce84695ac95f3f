// Stand-in for the host functions of the tool-catalog engine (ZcTc) that the tool palette wrappers
// call: the catalog items (tree, texts, links, refresh, images, access), images, image lists and
// schemes. A call on a deleted or unloaded item fails. Text getters write into the caller's buffer of
// the given size and fail when the text does not fit.
using System;
using System.Linq;
using System.Xml.Linq;

internal unsafe partial class Module1
{
    internal static ZcTcManager* ZcTcGetManager()
    {
        return HostToolCatalog.Instance.Native;
    }

    private static HostCatalogItem Item(ZcTcCatalogItem* p)
    {
        return HostCatalogItem.From(p);
    }

    private static int Ok(bool result)
    {
        return result ? 1 : 0;
    }

    private static int Text(ZcTcCatalogItem* p, string key, sbyte* buffer, long size)
    {
        HostCatalogItem item = Item(p);
        return item == null ? 0 : HostToolCatalog.Copy(item.Text(key), buffer, size);
    }

    // ---------------------------------------------------------------- the tree

    /// <summary>
    /// The child's index, or -1 when the item cannot take it.
    /// </summary>
    internal static int gou(ZcTcCatalogItem* item, ZcTcCatalogItem* child)
    {
        HostCatalogItem parent = Item(item);
        return parent == null ? -1 : parent.Insert(parent.Children.Count, Item(child));
    }

    internal static int gob(ZcTcCatalogItem* item, int index, ZcTcCatalogItem* child)
    {
        HostCatalogItem parent = Item(item);
        return parent == null ? -1 : parent.Insert(index, Item(child));
    }

    internal static int gos(ZcTcCatalogItem* item, int recursive)
    {
        HostCatalogItem target = Item(item);
        if (target == null || target.IsReadOnly)
        {
            return 0;
        }
        target.AssignNewId(recursive != 0);
        return 1;
    }

    internal static int gor(ZcTcCatalogItem* item)
    {
        HostCatalogItem parent = Item(item);
        if (parent == null || parent.IsReadOnly)
        {
            return 0;
        }
        foreach (HostCatalogItem child in parent.Children.ToList())
        {
            parent.Delete(child);
        }
        return 1;
    }

    internal static int goq(ZcTcCatalogItem* item, ZcTcCatalogItem* child)
    {
        HostCatalogItem parent = Item(item);
        return Ok(parent != null && parent.Delete(Item(child)));
    }

    internal static int gol(ZcTcCatalogItem* item, ZcTcCatalogItem* child)
    {
        HostCatalogItem parent = Item(item);
        return Ok(parent != null && parent.Detach(Item(child)));
    }

    internal static ZcTcCatalogItem* goj(ZcTcCatalogItem* item, int index)
    {
        HostCatalogItem parent = Item(item);
        return parent == null || index < 0 || index >= parent.Children.Count ? null : parent.Children[index].Native;
    }

    internal static int gnr(ZcTcCatalogItem* item)
    {
        HostCatalogItem parent = Item(item);
        return parent == null ? 0 : parent.Children.Count;
    }

    /// <summary>
    /// The children of the types (CatalogItemType bits).
    /// </summary>
    internal static int gnr(ZcTcCatalogItem* item, ZcTc.CatalogItemType type)
    {
        HostCatalogItem parent = Item(item);
        return parent == null ? 0 : parent.ChildCount(type);
    }

    internal static int glk(ZcTcCatalogItem* item)
    {
        HostCatalogItem parent = Item(item);
        return Ok(parent != null && parent.Children.Count != 0);
    }

    internal static ZcTcCatalogItem* gmw(ZcTcCatalogItem* item)
    {
        HostCatalogItem child = Item(item);
        return child == null || child.Parent == null ? null : child.Parent.Native;
    }

    /// <summary>
    /// Moves the item to the end of the new parent's children.
    /// </summary>
    internal static int gmv(ZcTcCatalogItem* item, ZcTcCatalogItem* parent)
    {
        HostCatalogItem child = Item(item);
        HostCatalogItem newParent = Item(parent);
        if (child == null || newParent == null || (child.Parent != null && child.Parent.IsReadOnly))
        {
            return 0;
        }
        HostCatalogItem oldParent = child.Parent;
        if (oldParent != null)
        {
            oldParent.Detach(child);
        }
        if (newParent.Insert(newParent.Children.Count, child) < 0)
        {
            if (oldParent != null)
            {
                oldParent.Insert(oldParent.Children.Count, child);
            }
            return 0;
        }
        return 1;
    }

    internal static ZcTcCatalogItem* gmu(ZcTcCatalogItem* item)
    {
        HostCatalogItem child = Item(item);
        return child == null ? null : child.Root.Native;
    }

    internal static int gmx(ZcTcCatalogItem* item)
    {
        HostCatalogItem child = Item(item);
        return Ok(child != null && child.Parent == null);
    }

    internal static ZcTcScheme* glj(ZcTcCatalogItem* item)
    {
        HostCatalogItem child = Item(item);
        HostToolScheme scheme = child == null ? null : child.Scheme;
        return scheme == null ? null : scheme.Native;
    }

    /// <summary>
    /// The item as the XML a save writes (with the flags), without writing any file. Without a
    /// buffer, or with one too small, it gives the size the XML needs.
    /// </summary>
    internal static int goc(ZcTcCatalogItem* item, sbyte* buffer, int size, uint flags)
    {
        HostCatalogItem target = Item(item);
        if (target == null)
        {
            return 0;
        }
        HostCatalogItem.SaveContext context = new HostCatalogItem.SaveContext();
        context.Flags = flags;
        string xml = target.ToXml(target.ReferenceFolder, context, true).ToString();
        int needed = System.Text.Encoding.Default.GetByteCount(xml) + 1;
        if (buffer == null || size < needed)
        {
            return needed;
        }
        return HostToolCatalog.Copy(xml, buffer, size);
    }

    // ---------------------------------------------------------------- texts

    internal static int glr(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "Name", buffer, size); }
    internal static int glt(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "Description", buffer, size); }
    internal static int glv(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "ToolTip", buffer, size); }
    internal static int gly(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "Keywords", buffer, size); }
    internal static int gms(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "Url", buffer, size); }
    internal static int gmc(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "SourceUrl", buffer, size); }
    internal static int gmr(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "Publisher.Url", buffer, size); }
    internal static int gmp(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "Publisher.Email", buffer, size); }
    internal static int gmn(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "Publisher.Country", buffer, size); }
    internal static int gmm(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "Publisher.Description", buffer, size); }
    internal static int gmk(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "Publisher.Name", buffer, size); }
    internal static int gmi(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "ParentDocument.Url", buffer, size); }
    internal static int gmg(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "ParentDocument.Description", buffer, size); }
    internal static int gme(ZcTcCatalogItem* item, sbyte* buffer, int size) { return Text(item, "ParentDocument.Name", buffer, size); }

    /// <summary>
    /// The help file, command and data in one call; each buffer given (1024 chars) gets its text.
    /// </summary>
    internal static int glw(ZcTcCatalogItem* item, sbyte* file, sbyte* command, sbyte* data)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null
            && (file == null || HostToolCatalog.Copy(target.Text("HelpInfo.File"), file, 1024) != 0)
            && (command == null || HostToolCatalog.Copy(target.Text("HelpInfo.Command"), command, 1024) != 0)
            && (data == null || HostToolCatalog.Copy(target.Text("HelpInfo.Data"), data, 1024) != 0));
    }

    internal static int gmt(ZcTcCatalogItem* item, sbyte* buffer, int size)
    {
        HostCatalogItem target = Item(item);
        return target == null ? 0 : HostToolCatalog.Copy(target.LocalFile, buffer, size);
    }

    /// <summary>
    /// The folder the item's relative paths resolve against (flag 0), or its root catalog's (flag
    /// not 0).
    /// </summary>
    internal static int gof(ZcTcCatalogItem* item, sbyte* buffer, int size, int flag)
    {
        HostCatalogItem target = Item(item);
        return target == null ? 0 : HostToolCatalog.Copy(flag == 0 ? target.ReferenceFolder : target.Root.ReferenceFolder, buffer, size);
    }

    // ---------------------------------------------------------------- options, access, target products

    internal static ZcTc.ItemOption gnt(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return target == null ? ZcTc.ItemOption.kNone : (ZcTc.ItemOption)target.Options;
    }

    internal static int gns(ZcTcCatalogItem* item, ZcTc.ItemOption options)
    {
        HostCatalogItem target = Item(item);
        if (target == null || target.IsReadOnly)
        {
            return 0;
        }
        target.Options = (int)options;
        return 1;
    }

    internal static int glp(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.IsReadOnly);
    }

    internal static ZcTc.AccessRight glo(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return target == null ? ZcTc.AccessRight.kAccessRead : target.Access;
    }

    /// <summary>
    /// Only one right at a time.
    /// </summary>
    internal static int gln(ZcTcCatalogItem* item, ZcTc.AccessRight right)
    {
        HostCatalogItem target = Item(item);
        if (target == null || !Enum.IsDefined(typeof(ZcTc.AccessRight), right))
        {
            return 0;
        }
        target.Access = right;
        return 1;
    }

    internal static int gnq(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return target == null ? 0 : target.TargetProducts.Count;
    }

    internal static int gom(ZcTcCatalogItem* item, int index)
    {
        HostCatalogItem target = Item(item);
        if (target == null || target.IsReadOnly || index < 0 || index >= target.TargetProducts.Count)
        {
            return 0;
        }
        target.TargetProducts.RemoveAt(index);
        return 1;
    }

    // ---------------------------------------------------------------- links and refresh

    internal static int gmy(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.Link != null);
    }

    internal static int gmz(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.LinkLoaded);
    }

    internal static int gny(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.LoadLink());
    }

    internal static int gni(ZcTcCatalogItem* item, sbyte* buffer, int size)
    {
        HostCatalogItem target = Item(item);
        return target == null ? 0 : HostToolCatalog.Copy(target.Link ?? "", buffer, size);
    }

    internal static int gma(ZcTcCatalogItem* item, sbyte* buffer, int size)
    {
        HostCatalogItem target = Item(item);
        return target == null ? 0 : HostToolCatalog.Copy(target.Link == null ? "" : new Uri(target.Link).AbsoluteUri, buffer, size);
    }

    internal static int gnh(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.AutoRefresh);
    }

    internal static int gng(ZcTcCatalogItem* item, int autoRefresh)
    {
        HostCatalogItem target = Item(item);
        if (target == null)
        {
            return 0;
        }
        target.AutoRefresh = autoRefresh != 0;
        return 1;
    }

    internal static int gnf(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.CanRefresh);
    }

    /// <summary>
    /// Whether the item's last refresh from its source succeeded.
    /// </summary>
    internal static int gne(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.Refreshed);
    }

    /// <summary>
    /// Refreshes the item from its source now; false clears the refreshed state.
    /// </summary>
    internal static int gnd(ZcTcCatalogItem* item, int refresh)
    {
        HostCatalogItem target = Item(item);
        if (target == null)
        {
            return 0;
        }
        if (refresh == 0)
        {
            target.Refreshed = false;
            return 1;
        }
        return Ok(target.Refresh());
    }

    internal static int gop(ZcTcCatalogItem* item, int recursive)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.DeleteFiles(recursive != 0, true, false, false));
    }

    internal static int goo(ZcTcCatalogItem* item, int recursive)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.DeleteFiles(recursive != 0, false, false, true));
    }

    internal static int gon(ZcTcCatalogItem* item, int recursive)
    {
        HostCatalogItem target = Item(item);
        return Ok(target != null && target.DeleteFiles(recursive != 0, false, true, false));
    }

    // ---------------------------------------------------------------- an item's images

    internal static ZcTcImageList* gna(ZcTcCatalogItem* item)
    {
        HostCatalogItem target = Item(item);
        return target == null ? null : target.Images.Native;
    }

    internal static int goh(ZcTcCatalogItem* item, int index, sbyte* buffer, ulong size)
    {
        HostCatalogItem target = Item(item);
        if (target == null || !target.Images.Valid(index))
        {
            return 0;
        }
        HostToolImage image = target.Images.Get(index, false);
        return HostToolCatalog.Copy(image.File ?? "", buffer, (long)size);
    }

    internal static ZcTcImage* gnm(ZcTcCatalogItem* item, int dark)
    {
        HostCatalogItem target = Item(item);
        HostToolImage image = target == null ? null : dark != 0 && target.OverlayDark != null ? target.OverlayDark : target.Overlay;
        return image == null ? null : image.Native;
    }

    internal static int gnl(ZcTcCatalogItem* item, ZcTcImage* image, int dark)
    {
        HostCatalogItem target = Item(item);
        HostToolImage overlay = HostToolImage.From(image);
        if (target == null || overlay == null || target.IsReadOnly)
        {
            return 0;
        }
        if (dark != 0)
        {
            target.OverlayDark = overlay.Copy();
        }
        else
        {
            target.Overlay = overlay.Copy();
        }
        return 1;
    }

    internal static int gnp(ZcTcCatalogItem* item, sbyte* buffer, ulong size, int dark)
    {
        HostCatalogItem target = Item(item);
        HostToolImage image = target == null ? null : dark != 0 && target.OverlayDark != null ? target.OverlayDark : target.Overlay;
        return target == null ? 0 : HostToolCatalog.Copy(image == null ? "" : image.File ?? "", buffer, (long)size);
    }

    // ---------------------------------------------------------------- images

    internal static int gqb(ZcTcImage* image, ZcTc.ImageType type, int transparent)
    {
        HostToolImage target = HostToolImage.From(image);
        return Ok(target != null && target.ConvertTo(type, transparent != 0));
    }

    /// <summary>
    /// Draws with the image's bottom-left corner at (left, bottom).
    /// </summary>
    internal static int gqa(ZcTcImage* image, HDC__* hdc, int left, int bottom, int width, int height, uint option, int transparent)
    {
        HostToolImage target = HostToolImage.From(image);
        return Ok(target != null && hdc != null && target.Draw(hdc, left, bottom, width, height, option, transparent != 0));
    }

    internal static int gpx(ZcTcImage* image, HBITMAP__* bitmap)
    {
        HostToolImage target = HostToolImage.From(image);
        return Ok(target != null && bitmap != null && target.LoadBitmap((IntPtr)bitmap));
    }

    internal static int gpv(ZcTcImage* image)
    {
        HostToolImage target = HostToolImage.From(image);
        return Ok(target != null && target.Bitmap != null);
    }

    internal static ZcTc.ImageType gpu(ZcTcImage* image)
    {
        HostToolImage target = HostToolImage.From(image);
        return target == null ? ZcTc.ImageType.kImageTypeUninitialized : target.SaveType;
    }

    internal static int gpt(ZcTcImage* image, ZcTc.ImageType type)
    {
        HostToolImage target = HostToolImage.From(image);
        if (target == null || !Enum.IsDefined(typeof(ZcTc.ImageType), type))
        {
            return 0;
        }
        target.SaveType = type;
        return 1;
    }

    internal static ZcTc.ImageType gps(ZcTcImage* image)
    {
        HostToolImage target = HostToolImage.From(image);
        return target == null ? ZcTc.ImageType.kImageTypeUninitialized : target.Type;
    }

    // ---------------------------------------------------------------- image lists

    internal static uint gqq(ZcTcImageList* list)
    {
        HostToolImageList target = HostToolImageList.From(list);
        return target == null ? 0u : (uint)target.Entries.Count;
    }

    internal static int gqg(ZcTcImageList* list, ZcTcImage* image, int dark)
    {
        HostToolImageList target = HostToolImageList.From(list);
        HostToolImage added = HostToolImage.From(image);
        return target == null || added == null ? -1 : target.Add(added, dark != 0);
    }

    internal static int gqh(ZcTcImageList* list, ZcTcImage* image, int dark)
    {
        HostToolImageList target = HostToolImageList.From(list);
        HostToolImage updated = HostToolImage.From(image);
        return target == null || updated == null ? -1 : target.Update(updated, dark != 0);
    }

    internal static int gqp(ZcTcImageList* list, int index)
    {
        HostToolImageList target = HostToolImageList.From(list);
        if (target == null || !target.Valid(index))
        {
            return 0;
        }
        target.Entries.RemoveAt(index);
        return 1;
    }

    internal static int gqo(ZcTcImageList* list)
    {
        HostToolImageList target = HostToolImageList.From(list);
        if (target == null)
        {
            return 0;
        }
        target.Entries.Clear();
        return 1;
    }

    internal static ZcTcImage* gqn(ZcTcImageList* list, int index, int dark)
    {
        HostToolImageList target = HostToolImageList.From(list);
        HostToolImage image = target == null || !target.Valid(index) ? null : target.Get(index, dark != 0);
        return image == null ? null : image.Native;
    }

    /// <summary>
    /// Loads the entry's image for the theme from its file.
    /// </summary>
    internal static int gqk(ZcTcImageList* list, int index, int dark)
    {
        HostToolImageList target = HostToolImageList.From(list);
        HostToolImage image = target == null || !target.Valid(index) ? null : target.Get(index, dark != 0);
        return Ok(image != null && image.Load());
    }

    internal static int gqj(ZcTcImageList* list, int index, ZcTcImage* image, int dark)
    {
        HostToolImageList target = HostToolImageList.From(list);
        HostToolImage set = HostToolImage.From(image);
        if (target == null || set == null || !target.Valid(index))
        {
            return 0;
        }
        target.Set(index, set, dark != 0);
        return 1;
    }

    internal static ZcTc.ImageOption gqf(ZcTcImageList* list)
    {
        HostToolImageList target = HostToolImageList.From(list);
        return target == null ? ZcTc.ImageOption.kNone : (ZcTc.ImageOption)target.Options;
    }

    internal static int gqe(ZcTcImageList* list, ZcTc.ImageOption options)
    {
        HostToolImageList target = HostToolImageList.From(list);
        if (target == null)
        {
            return 0;
        }
        target.Options = (int)options;
        return 1;
    }

    // ---------------------------------------------------------------- schemes

    private static HostToolScheme Scheme(ZcTcScheme* p)
    {
        return p == null ? null : (HostToolScheme)NativeHeap.State(*(IntPtr*)p);
    }

    /// <summary>
    /// The scheme's catalog set of the type (one CatalogTypeFlags bit); null for another value.
    /// </summary>
    internal static ZcTcCatalogSet* gqw(ZcTcScheme* scheme, uint catalogType)
    {
        HostCatalogSet set = Scheme(scheme) == null ? null : Scheme(scheme).Set(catalogType);
        return set == null ? null : set.Native;
    }

    internal static int gqt(ZcTcScheme* scheme, uint catalogTypes, uint loadFlags)
    {
        return Ok(Scheme(scheme) != null && Scheme(scheme).Load(catalogTypes, loadFlags));
    }

    /// <summary>
    /// By default the catalogs and stock tool catalogs, with their links.
    /// </summary>
    internal static int gqt(ZcTcScheme* scheme)
    {
        return gqt(scheme, HostToolCatalog.CatalogType | HostToolCatalog.StockToolType, HostToolCatalog.LoadLinks);
    }

    internal static int gqu(ZcTcScheme* scheme, uint catalogTypes, uint saveFlags)
    {
        return Ok(Scheme(scheme) != null && Scheme(scheme).Save(catalogTypes, saveFlags));
    }

    internal static int gqu(ZcTcScheme* scheme)
    {
        return gqu(scheme, HostToolCatalog.CatalogType | HostToolCatalog.StockToolType, HostToolCatalog.SaveLinksAsLinks);
    }

    internal static int gqv(ZcTcScheme* scheme, uint catalogTypes)
    {
        return Ok(Scheme(scheme) != null && Scheme(scheme).Unload(catalogTypes));
    }

    internal static int gqv(ZcTcScheme* scheme)
    {
        return gqv(scheme, HostToolCatalog.CatalogType | HostToolCatalog.StockToolType);
    }

    internal static int gqs(ZcTcScheme* scheme, sbyte* buffer, int size)
    {
        return Scheme(scheme) == null ? 0 : HostToolCatalog.Copy(Scheme(scheme).Name, buffer, size);
    }
}

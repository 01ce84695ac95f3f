/*
 * Wraps native tool palette catalog items (the generic item, categories and catalogs) in
 * disposable managed classes, and adds a plain holder for target product data. CatalogItem.Create
 * picks the managed subclass from the type the native item reports. GetChild, Parent and Root all
 * go through Create with autoDelete false. Most members pass the pointer from GetImpObj to a
 * Module1 function and hand the native status to Interop.CheckBoolean. Most string members let the
 * native side fill a 1024-byte stack buffer and read it back up to the first zero byte. Category
 * and Catalog add only their own typed GetImpObj and Create.
 */
namespace EvnoTec.ZaldeLix.Windows.ToolPalette {

    using System;
    using System.Runtime.InteropServices;
    using EvnoTec.ZaldeLix.Runtime;

    /// <summary>
    /// Managed handle over a native ZcTcCatalogItem kept in the base class's UnmanagedObject. It
    /// has no fields of its own, so every getter asks the native object again on each access and
    /// sees changes made elsewhere at once.
    /// </summary>
    [Wrapper("ZcTcCatalogItem")]
    public class CatalogItem : DisposableWrapper, IDisposable {

        /// <summary>
        /// Reinterprets the stored IntPtr as the native item type. Category and Catalog hide this
        /// method with their own non-virtual GetImpObj, which returns their own native type. Which
        /// one runs depends on the static type of the reference, but all of them read the same
        /// UnmanagedObject.
        /// </summary>
        internal unsafe ZcTcCatalogItem* GetImpObj() {
            return (ZcTcCatalogItem*) this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// Every wrapper handed out by this class goes through here, so the autoDelete flag chosen
        /// by the caller decides how the base class treats the native object. The wrapper is of
        /// the type the native item is, so a child, parent or root can be cast to Tool, Palette or
        /// StockTool.
        /// </summary>
        internal static unsafe CatalogItem Create(IntPtr unmanagedPointer, bool bAutoDelete) {
            // getType can only be called on a live object, so the null test must come before the
            // switch; a null pointer falls through to the plain wrapper below.
            ZcTcCatalogItem* pItem = (ZcTcCatalogItem*) unmanagedPointer.ToPointer();
            if (pItem != null) {
                // Each case hands the pointer to that class's own Create. kItemCatalog yields a
                // Catalog, which derives from Category, so a catalog also passes an "is Category"
                // test.
                switch (pItem->getType()) {
                    case ZcTc.CatalogItemType.kItemTool:
                        return Tool.Create(unmanagedPointer, bAutoDelete);
                    case ZcTc.CatalogItemType.kItemStockTool:
                        return StockTool.Create(unmanagedPointer, bAutoDelete);
                    case ZcTc.CatalogItemType.kItemPalette:
                        return Palette.Create(unmanagedPointer, bAutoDelete);
                    case ZcTc.CatalogItemType.kItemPackage:
                        return Package.Create(unmanagedPointer, bAutoDelete);
                    case ZcTc.CatalogItemType.kItemCatalog:
                        return Catalog.Create(unmanagedPointer, bAutoDelete);
                    case ZcTc.CatalogItemType.kItemCategory:
                        return Category.Create(unmanagedPointer, bAutoDelete);
                }
            }
            // Reached for a null pointer or for a type with no case above. Because a plain
            // CatalogItem is still built, Create never returns null, and neither do GetChild,
            // Parent or Root, even when the native side returns no item.
            return new CatalogItem(unmanagedPointer, bAutoDelete);
        }

        protected internal CatalogItem(IntPtr unmanagedObjPtr, bool autoDelete) : base(unmanagedObjPtr, autoDelete) {
        }

        protected internal CatalogItem() {
        }

        protected override void DeleteUnmanagedObject() {
        }

        /// <summary>
        /// The native result comes back as an int without going through Interop.CheckBoolean. A
        /// null newItem throws NullReferenceException from newItem.GetImpObj() before any native
        /// call.
        /// </summary>
        public unsafe int AddChild(CatalogItem newItem) {
            return (int)Module1.gou(this.GetImpObj(), newItem.GetImpObj());
        }

        /// <summary>
        /// The bool goes to the native side as 1 or 0. The same mapping is used by the other
        /// recursive flags and the bool setters in this class.
        /// </summary>
        public unsafe void AssignNewId(bool recursive) {
            Interop.CheckBoolean(Module1.gos(this.GetImpObj(), recursive ? 1 : 0));
        }

        public unsafe void DeleteAllChildren() {
            Interop.CheckBoolean(Module1.gor(this.GetImpObj()));
        }

        /// <summary>
        /// A null item throws NullReferenceException from item.GetImpObj() before the native call.
        /// DetachChild has the same argument rule.
        /// </summary>
        public unsafe void DeleteChild(CatalogItem item) {
            Interop.CheckBoolean(Module1.goq(this.GetImpObj(), item.GetImpObj()));
        }

        public unsafe void DeleteImageFile(bool recursive) {
            Interop.CheckBoolean(Module1.gop(this.GetImpObj(), recursive ? 1 : 0));
        }

        public unsafe void DeleteLinkFile(bool recursive) {
            Interop.CheckBoolean(Module1.goo(this.GetImpObj(), recursive ? 1 : 0));
        }

        public unsafe void DeleteOverlayImageFile(bool recursive) {
            Interop.CheckBoolean(Module1.gon(this.GetImpObj(), recursive ? 1 : 0));
        }

        /// <summary>
        /// The index is passed through without a range test, unlike GetChild. TargetProductCount
        /// reports how many target products the native item holds.
        /// </summary>
        public unsafe void DeleteTargetProduct(int index) {
            Interop.CheckBoolean(Module1.gom(this.GetImpObj(), index));
        }

        public unsafe void DetachChild(CatalogItem item) {
            Interop.CheckBoolean(Module1.gol(this.GetImpObj(), item.GetImpObj()));
        }

        public unsafe CatalogItem GetChild(int index) {
            // ChildCount is read live, so valid indexes are 0 to ChildCount - 1 at the moment of
            // the call. For example, with 3 children, indexes 0 to 2 pass and 3 or -1 throws.
            if ((index < 0) || (index >= this.ChildCount)) {
                throw new ArgumentOutOfRangeException();
            }
            ZcTcCatalogItem* pT = (ZcTcCatalogItem*) Module1.goj(this.GetImpObj(), index);
            // Create types the child after its native kind, so a palette child comes back as
            // Palette rather than a bare CatalogItem.
            return Create(new IntPtr((void*) pT), false);
        }

        public unsafe int GetChildCountFor(CatalogItemType type) {
            // The managed CatalogItemType is cast to ZcTc.CatalogItemType by numeric value, so
            // both enums must keep the same numbers. This is the same Module1.gnr that ChildCount
            // calls, here with the type as an extra argument.
            return (int)Module1.gnr(this.GetImpObj(), (ZcTc.CatalogItemType) type);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetFileRevision(out int lMajorVersion, out int lMinorVersion) {
            lMajorVersion = 0;
            lMinorVersion = 0;
            return false;
        }

        public unsafe string GetImageFilePath(int index) {
            // The buffer lives only for this call. Its size of 1024 is also passed to the native
            // side, here as an unsigned long, and the native result is cast to int before the
            // check.
            sbyte* buffer = stackalloc sbyte[1024];
            Interop.CheckBoolean((int)Module1.goh(this.GetImpObj(), index, buffer, 1024ul));
            return new string(buffer);
        }

        /// <summary>
        /// flag is passed through unchanged after the buffer and its size of 1024. The text is read
        /// back up to the first zero byte.
        /// </summary>
        public unsafe string GetReferencePath(int flag) {
            sbyte* buffer = stackalloc sbyte[1024];
            Interop.CheckBoolean(Module1.gof(this.GetImpObj(), buffer, 1024, flag));
            return new string(buffer);
        }

        public void GetRevision(out int lMajorVersion, out int lMinorVersion, out int lUserVersion) {
            lMajorVersion = 0;
            lMinorVersion = 0;
            lUserVersion = 0;
        }

        public unsafe string GetXml(SaveFlags flag) {
            // A first call without a buffer gives the size the XML needs.
            int size = Module1.goc(this.GetImpObj(), null, 0, (uint) flag);
            // The first call's return value serves as both the status handed to
            // Interop.CheckBoolean and the byte count for the array.
            Interop.CheckBoolean(size);
            // A heap array is used instead of stackalloc because the native side sets the size,
            // which can be larger than the 1024 bytes used elsewhere. For example, a reported size
            // of 5000 gives a 5000-element array.
            sbyte[] buffer = new sbyte[size];
            // fixed pins the array so the garbage collector cannot move it while the native side
            // writes into it. The string is built inside the block for the same reason.
            fixed (sbyte* addr = buffer) {
                Interop.CheckBoolean(Module1.goc(this.GetImpObj(), addr, size, (uint) flag));
                return new string(addr);
            }
        }

        /// <summary>
        /// Like AddChild, it returns the native result as an int without Interop.CheckBoolean. The
        /// index is not tested against ChildCount here.
        /// </summary>
        public unsafe int InsertChild(int index, CatalogItem newItem) {
            return (int)Module1.gob(this.GetImpObj(), index, newItem.GetImpObj());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsUserModified() {
            return false;
        }

        public unsafe void LoadLink() {
            Interop.CheckBoolean(Module1.gny(this.GetImpObj()));
        }

        public unsafe ItemOptionFlags ItemOptions {
            get {
                // The getter casts the native value straight to ItemOptionFlags, and the setter
                // casts back to ZcTc.ItemOption. Round trips therefore rely on both enums sharing
                // numeric values.
                return (ItemOptionFlags)Module1.gnt(GetImpObj());
            }
            set {
                Interop.CheckBoolean(Module1.gns(this.GetImpObj(), (ZcTc.ItemOption) value));
            }
        }

        public unsafe int ChildCount {
            get {
                // Read from the native item on every access. Because GetChild tests its index
                // against this property, each GetChild makes two native calls.
                return (int)Module1.gnr(this.GetImpObj());
            }
        }

        public unsafe int TargetProductCount {
            get {
                return (int)Module1.gnq(this.GetImpObj());
            }
        }

        public unsafe string OverlayImageFilePath {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                // The trailing 0 is the same constant that OverlayImage passes to its getter and
                // setter.
                Interop.CheckBoolean((int)Module1.gnp(this.GetImpObj(), buffer, 1024ul, 0));
                return new string(buffer);
            }
        }

        public unsafe Image OverlayImage {
            get {
                // Each read makes a new Image wrapper with autoDelete false, so two reads give two
                // distinct objects over one native pointer.
                return Image.Create(new IntPtr((void*)Module1.gnm(this.GetImpObj(), 0)), false);
            }
            set {
                // A null value throws NullReferenceException from value.GetImpObj() before the
                // native call.
                Interop.CheckBoolean(Module1.gnl(this.GetImpObj(), value.GetImpObj(), 0));
            }
        }

        public unsafe string LinkFilePath {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                // From here on, the string properties pass the size as an int 1024 instead of the
                // unsigned long used by GetImageFilePath.
                Interop.CheckBoolean(Module1.gni(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe bool AutoRefresh {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                // Any nonzero native result reads as true. The setter below ignores what the
                // native call returns.
                return Module1.gnh(this.GetImpObj()) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                Module1.gng(this.GetImpObj(), value ? 1 : 0);
            }
        }

        public unsafe bool CanRefresh {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return Module1.gnf(this.GetImpObj()) != 0;
            }
        }

        public unsafe bool Refresh {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return Module1.gne(this.GetImpObj()) != 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                Module1.gnd(this.GetImpObj(), value ? 1 : 0);
            }
        }

        public unsafe ImageList ImageList {
            get {
                // Like OverlayImage, each read makes a fresh wrapper with autoDelete false, so
                // reference equality between two reads never holds.
                return ImageList.Create(new IntPtr((void*)Module1.gna(this.GetImpObj())), false);
            }
        }

        public unsafe bool IsLinkLoaded {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return Module1.gmz(this.GetImpObj()) != 0;
            }
        }

        public unsafe bool IsLink {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return Module1.gmy(this.GetImpObj()) != 0;
            }
        }

        public unsafe bool IsRoot {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return Module1.gmx(this.GetImpObj()) != 0;
            }
        }

        public unsafe CatalogItem Parent {
            get {
                // Goes through Create, so the parent comes back typed after its native kind. For a
                // native null it still comes back as a non-null plain CatalogItem.
                return Create(new IntPtr((void*)Module1.gmw(this.GetImpObj())), false);
            }
            set {
                // The native result is ignored here, unlike most setters. A null value throws
                // NullReferenceException before any native call.
                Module1.gmv(this.GetImpObj(), value.GetImpObj());
            }
        }

        public unsafe Scheme Scheme {
            get {
                return Scheme.Create(new IntPtr((void*)Module1.glj(this.GetImpObj())), false);
            }
        }

        public unsafe CatalogItem Root {
            get {
                // Typed by Create in the same way as Parent. Each read returns a new wrapper.
                return Create(new IntPtr((void*)Module1.gmu(this.GetImpObj())), false);
            }
        }

        public unsafe string LocalFile {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gmt(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe Uri Url {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gms(this.GetImpObj(), buffer, 1024));
                // new Uri throws UriFormatException when the text the native side wrote is not a
                // valid absolute URI, so this getter can throw after the native call has run. The
                // same holds for PublisherUrl, ParentDocumentUrl, SourceUrl and LinkUrl.
                return new Uri(new string(buffer));
            }
        }

        public unsafe Uri PublisherUrl {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gmr(this.GetImpObj(), buffer, 1024));
                return new Uri(new string(buffer));
            }
        }

        public unsafe string PublisherEmail {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gmp(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe string PublisherCountry {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gmn(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe string PublisherDescription {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gmm(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe string PublisherName {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gmk(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe Uri ParentDocumentUrl {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gmi(this.GetImpObj(), buffer, 1024));
                return new Uri(new string(buffer));
            }
        }

        public unsafe string ParentDocumentDescription {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gmg(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe string ParentDocumentName {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gme(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe Uri SourceUrl {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gmc(this.GetImpObj(), buffer, 1024));
                return new Uri(new string(buffer));
            }
        }

        public unsafe Uri LinkUrl {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gma(this.GetImpObj(), buffer, 1024));
                return new Uri(new string(buffer));
            }
        }

        public unsafe string Keywords {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.gly(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe string HelpInfoData {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                // All three HelpInfo properties call Module1.glw with the stack buffer in one of
                // its three slots and null in the other two. Data is the third slot, Command the
                // second and File the first. No buffer size goes with it.
                Interop.CheckBoolean(Module1.glw(this.GetImpObj(), null, null, buffer));
                return new string(buffer);
            }
        }

        public unsafe string HelpInfoCommand {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.glw(this.GetImpObj(), null, buffer, null));
                return new string(buffer);
            }
        }

        public unsafe string HelpInfoFile {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.glw(this.GetImpObj(), buffer, null, null));
                return new string(buffer);
            }
        }

        public unsafe string ToolTipText {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.glv(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe string Description {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.glt(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe string Name {
            get {
                sbyte* buffer = stackalloc sbyte[1024];
                Interop.CheckBoolean(Module1.glr(this.GetImpObj(), buffer, 1024));
                return new string(buffer);
            }
        }

        public unsafe bool IsReadOnly {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return Module1.glp(this.GetImpObj()) != 0;
            }
        }

        public unsafe AccessRight AccessRight {
            get {
                // Cast by numeric value in both directions between AccessRight and
                // ZcTc.AccessRight, as ItemOptions does.
                return (AccessRight)Module1.glo(GetImpObj());
            }
            set {
                Interop.CheckBoolean(Module1.gln(this.GetImpObj(), (ZcTc.AccessRight) value));
            }
        }

        /// <summary>
        /// The item's identity in the catalogs; AssignNewId gives it a new one.
        /// </summary>
        public unsafe Guid ID {
            get {
                // Calls getID on the native object directly instead of going through Module1.
                return this.GetImpObj()->getID();
            }
        }

        public unsafe bool HasChildren {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                // A separate native call of its own, not derived from ChildCount.
                return Module1.glk(this.GetImpObj()) != 0;
            }
        }
    }

    /// <summary>
    /// Adds only a typed GetImpObj and factory to CatalogItem. CatalogItem.Create builds it for
    /// kItemCategory.
    /// </summary>
    [Wrapper("ZcTcCategory")]
    public class Category : CatalogItem, IDisposable {

        internal unsafe ZcTcCategory* GetImpObj() {
            return (ZcTcCategory*) this.UnmanagedObject.ToPointer();
        }

        internal static Category Create(IntPtr unmanagedPointer, bool bAutoDelete) {
            return new Category(unmanagedPointer, bAutoDelete);
        }

        protected internal Category(IntPtr unmanagedObjPtr, bool autoDelete) :
            base(unmanagedObjPtr, autoDelete) {
        }
    }
    /// <summary>
    /// Sealed subclass of Category. CatalogItem.Create builds it for kItemCatalog.
    /// </summary>
    [Wrapper("ZcTcCatalog")]
    public sealed class Catalog : Category, IDisposable {
        internal unsafe ZcTcCatalog* GetImpObj() {
            return (ZcTcCatalog*) this.UnmanagedObject.ToPointer();
        }

        internal static Catalog Create(IntPtr unmanagedPointer, bool bAutoDelete) {
            return new Catalog(unmanagedPointer, bAutoDelete);
        }

        protected internal Catalog(IntPtr unmanagedObjPtr, bool autoDelete) :
            base(unmanagedObjPtr, autoDelete) {
        }
    }

    /// <summary>
    /// Plain data holder with no native object behind it: four fields exposed as read-write
    /// properties. Nothing here relates the minimum version to the maximum.
    /// </summary>
    public sealed class TargetProductInfo {

        internal string m_productName;
        internal string m_localeId;
        internal Version m_minVersion;
        internal Version m_maxVersion;

        public TargetProductInfo(string productName, string localeId, Version minimumVersion, Version maximumVersion) {
            this.m_productName = productName;
            this.m_localeId = localeId;
            this.m_minVersion = minimumVersion;
            this.m_maxVersion = maximumVersion;
        }

        public TargetProductInfo() {
            // All four fields start null, so callers must set them before reading them as values.
            this.m_productName = null;
            this.m_localeId = null;
            this.m_minVersion = null;
            this.m_maxVersion = null;
        }

        public Version MaximumVersion {
            get {
                return this.m_maxVersion;
            }
            set {
                this.m_maxVersion = value;
            }
        }

        public Version MinimumVersion {
            get {
                return this.m_minVersion;
            }
            set {
                this.m_minVersion = value;
            }
        }

        public string LocaleId {
            get {
                return this.m_localeId;
            }
            set {
                this.m_localeId = value;
            }
        }

        public string ProductName {
            get {
                return this.m_productName;
            }
            set {
                this.m_productName = value;
            }
        }
    }
}

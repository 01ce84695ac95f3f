/*
 * Declares the COM contracts through which tool palette tools talk to native code: a factory for
 * specialized tools, context menu customization, drag-out and drop-in handlers, flyout shapes and
 * a dual property interface. It also declares the delegate, enumerations and structs these calls
 * pass. None of the code here runs logic: each interface is implemented by a class and called by
 * the COM host through the attributes on it. For the IUnknown-based interfaces, the order in which
 * members are declared fixes their vtable slots. Reordering, inserting or removing a member
 * therefore breaks every native caller, even when the names still match.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    /// <summary>
    /// The IZcadStockTool interface is optional.
    /// This interface has a single method CreateTool(). CreateTool() allows the
    /// programmer to return a specialized tool.
    /// </summary>
    [Guid("EC9230FD-5A21-11E7-B72E-BC5FF42AC839")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IZcadStockTool
    {
        /// <summary>
        /// The returned object is marshaled as a raw IUnknown pointer, so any COM-visible object
        /// may be returned and the caller sees only that interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateTool();
    };

    /// <summary>
    /// IZcadToolContextMenu is an optional interface.
    /// Users can customize the standard context menu
    /// using this feature.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("EC923113-5A21-11E7-B72E-BC5FF42AC839")]
    public interface IZcadToolContextMenu
    {
        /// <summary>
        /// Returns a uint status instead of raising a .NET exception. The menu handle and command
        /// id bounds arrive as 32-bit unsigned values, and paletteId is a ref Guid so the native
        /// side passes it by pointer.
        /// </summary>
        uint Customize(
            [In] int contextFlag,
            [In] uint menuHandle,
            [In] uint idCommandFirst,
            [In] uint idCommandLast,
            [In,] ref Guid paletteId);

        /// <summary>
        /// The help string goes back as a BSTR, which the COM caller then owns and frees.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMenuHelp([In] uint idCmd);

        uint InvokeMenuCommand([In] uint idCmd, [In] ref Guid paletteId, [In] uint windowHandle);
    };

    /// <summary>
    /// Callbacks for dragging tools off the palette: three members cover the drag itself and four
    /// cover its passage over a drawing. The two ref object id lists are marshaled as VARIANTs, and
    /// POINTL is passed by value.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EC923052-5A21-11E7-B72E-BC5FF42AC839")]
    [ComVisible(true)]
    public interface IZcadToolDragSource
    {
        void BeginDrag(
        [In, MarshalAs(UnmanagedType.Struct)] ref object toolIds,
        [In, MarshalAs(UnmanagedType.Struct)] ref object allStockToolIds,
        [In] ref Guid currentStockToolId,
        [In, MarshalAs(UnmanagedType.Interface)] IDataObject data,
        [In] uint keyState);

        void DragInProgress([In] uint dropEffect);

        void EndDrag(
        [In] uint dropEffect);

        uint DragEnterDrawing(
        [In, MarshalAs(UnmanagedType.Interface)] IDataObject data,
        [In] uint keyState,
        [In] POINTL point);

        uint DragOverDrawing(
        [In] uint keyState,
        [In] POINTL point);

        void DragLeaveDrawing();

        uint DropInDrawing(
        [In, MarshalAs(UnmanagedType.Interface)] IDataObject data,
        [In] uint keyState,
        [In] POINTL pt);
    };

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EC9231AA-5A21-11E7-B72E-BC5FF42AC839")]
    public interface IZcadToolDropTarget
    {
        /// <summary>
        /// effect is In/Out: the caller's value comes in, and whatever value the implementation
        /// writes is copied back out.
        /// </summary>
        void DragEnter(
        [In, MarshalAs(UnmanagedType.Interface)] IDataObject data,
        [In] uint keyState,
        [In] POINTL pt,
        [In, Out] ref uint effect);

        void DragOver(
        [In] uint keyState,
        [In] POINTL pt,
        [In, Out] ref uint effect);

        void DragLeave();

        /// <summary>
        /// The result travels as a VARIANT, so any value COM can wrap in one may be returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object Drop(
        [In, MarshalAs(UnmanagedType.Interface)] IDataObject data,
        [In] uint keyState,
        [In] POINTL pt,
        [In, Out] ref uint effect,
        [In,] ref Guid currentStockToolId,
        [In,] ref Guid parentId);

        void GetDragDropContextMenuItem(
        [In, MarshalAs(UnmanagedType.IUnknown)] object data,
        [MarshalAs(UnmanagedType.BStr)] out string menuItemText,
        out uint flag);
    };

    /// <summary>
    /// IZcadToolFlyoutShape is an optional interface.
    /// Through this interface we can customize the Flyout.
    /// </summary>
    [ComVisible(true)]
    [Guid("EC9230B2-5A21-11E7-B72E-BC5FF42AC839")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IZcadToolFlyoutShape
    {
        /// <summary>
        /// The flyout tool ids come in as a single VARIANT rather than as a typed array.
        /// </summary>
        void SetFlyoutTools(
        [In, MarshalAs(UnmanagedType.Struct)] object flyoutToolIds);
    }

    /// <summary>
    /// Dual interface: scripting clients reach members by DispId number and early-bound clients by
    /// vtable order, so both must stay stable. A property's getter and setter share one DispId
    /// because IDispatch tells them apart by invoke kind.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("EC923006-5A21-11E7-B72E-BC5FF42AC839")]
    [ComVisible(true)]
    public interface IZcadToolProperties
    {
        // properties begin
        Guid ID { [DispId(1)] get; }

        string Name { [DispId(2)] get; [DispId(2)] set; }

        string Description { [DispId(3)] get; [DispId(3)] set; }

        string ToolTipText { [DispId(4)] get; [DispId(4)] set; }

        string HelpFile { [DispId(5)] get; [DispId(5)] set; }

        string HelpCommand { [DispId(6)] get; [DispId(6)] set; }

        string HelpData { [DispId(7)] get; [DispId(7)] set; }

        bool IsReadOnly
        {
            // VariantBool marshals true as -1 and false as 0 in a 16-bit value, which is what COM
            // automation clients expect.
            [DispId(8)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
        }

        int ToolType { [DispId(9)] get; [DispId(9)] set; }

        bool IsFlyoutEnabled
        {
            [DispId(10)]
            [return: MarshalAs(UnmanagedType.VariantBool)]
            get;
            [DispId(10)]
            [param: MarshalAs(UnmanagedType.VariantBool)]
            set;
        }

        Guid ShapePackageId
        {
            [DispId(11)]
            get;
            // LPStruct makes the setter receive the Guid through a pointer rather than by value.
            [DispId(11)]
            [param: MarshalAs(UnmanagedType.LPStruct)]
            set;
        }

        Guid CurrentShapeId
        {
            [DispId(12)]
            get;
            [DispId(12)]
            [param: MarshalAs(UnmanagedType.LPStruct)]
            set;
        }

        /// <summary>
        /// Typed as a plain object, so it crosses COM as a VARIANT with no fixed element type.
        /// </summary>
        object ActiveShapeIds { [DispId(13)] get; [DispId(13)] set; }

        // methods
        [DispId(14)]
        void GetImage(
        [In] int width,
        [In] int height,
        [MarshalAs(UnmanagedType.IUnknown)] out object value,
        [MarshalAs(UnmanagedType.BStr)] out string resourceName,
        [MarshalAs(UnmanagedType.BStr)] out string sourceFile);

        [DispId(15)]
        void SetImage(
        [In] int width,
        [In] int height,
        [In] [MarshalAs(UnmanagedType.IUnknown)] object newVal,
        [In] [MarshalAs(UnmanagedType.BStr)] string resourceName,
        [In] [MarshalAs(UnmanagedType.BStr)] string sourceFile);

        [DispId(16)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCustomData();

        /// <summary>
        /// The current shape is handed out through an IUnknown out parameter instead of a return
        /// value.
        /// </summary>
        [DispId(17)]
        void GetCurrentShape([MarshalAs(UnmanagedType.IUnknown)] out object ppTool);

        [DispId(18)]
        void GetOverlayImage(
        [MarshalAs(UnmanagedType.IUnknown)] out object value,
        [MarshalAs(UnmanagedType.BStr)] out string resourceName,
        [MarshalAs(UnmanagedType.BStr)] out string sourceFile);

        [DispId(19)]
        void SetOverlayImage(
        [In] [MarshalAs(UnmanagedType.IUnknown)] object newVal,
        [In] [MarshalAs(UnmanagedType.BStr)] string resourceName,
        [In] [MarshalAs(UnmanagedType.BStr)] string sourceFile);

        /// <summary>
        /// Returns a 32-bit value rather than an interface pointer.
        /// </summary>
        [DispId(20)]
        uint GetZcTcTool();
    };

    #region Public delegates
    /// <summary>
    /// Receives the picked tool boxed as a ValueType, the key state bits, which TPOperationFlag
    /// operation occurred, and an index.
    /// </summary>
    public delegate void PickHandler(
        ValueType pTool,
        uint dwKeyState,
        TPOperationFlag tpOperationFlag,
        int nIndex);
    #endregion

    #region Public enumerations
    /// <summary>
    /// Each nonzero value is a single bit, so RenderBitmapOpaque combined with UserOverride gives
    /// 3.
    /// </summary>
    public enum ImageOptionFlags
    {
        None = 0x00000000,
        RenderBitmapOpaque = 0x00000001,
        UserOverride = 0x00000002
    };

    /// <summary>
    /// Uninitialized is -1, so it cannot collide with any real format, since those start at 1.
    /// </summary>
    public enum ImageType
    {
        Uninitialized = -1,
        Bitmap = 1,
        MetaFile = 2,
        Icon = 3,
        EnhancedMetaFile = 4,
        Jpeg = 5,
        Png = 6,
        Gif = 7,
        Tiff = 8
    };

    public enum ItemOptionFlags
    {
        None = 0x00000000,
        SupportsAutoImage = 0x00000001,
        SupportsUserImage = 0x00000002,
        MenuUpdateImage = 0x00000004,
        MenuSetImage = 0x00000008,
        MenuRemoveImage = 0x00000010
    };

    public enum LoadFlags
    {
        LoadLinks = 0x00000001,
        LoadImages = 0x00000002
    };

    public enum RefreshFlags
    {
        RefreshItem = 0x00000001,
        RefreshLinkedItem = 0x00000002,
        RefreshImage = 0x00000004,
        RefreshStockTool = 0x00000008,
        RefreshChildren = 0x00000010,
        /// <summary>
        /// RefreshAll is 0x1F, the sum 1 + 2 + 4 + 8 + 16 of the five refresh bits above it.
        /// RefreshShowProgress (0x40) lies outside it and must be added separately.
        /// </summary>
        RefreshAll = 0x0000001F,
        RefreshShowProgress = 0x00000040
    };

    /// <summary>
    /// These are sequential codes, not bits, so only one value applies at a time.
    /// </summary>
    public enum ReturnStatus
    {
        ContextMenuShow = 0,
        ContextMenuHide = 1,
        ExecutionCanceled = 2,
        ExecutionCancelRejected = 3,
        ContextMenuUpdatePalette = 4
    };

    public enum SaveFlags
    {
        SaveLinksAsLinks = 0x00000001,
        SaveLinksAsEmbedded = 0x00000002,
        SaveImages = 0x00000004,
        SaveAs = 0x00000008,
        SaveOverlayImages = 0x00000010,
        SaveAnsi = 0x00000020
    };

    [Flags]
    public enum ToolEditFlags
    {
        /// <summary>
        /// Zero means no bits are set, so test for EditDefault with equality rather than HasFlag,
        /// which returns true for a zero flag on any value.
        /// </summary>
        EditDefault = 0x00000000,
        EditCustom = 0x00000001,
        EditNone = 0x00000002,
        EditMultiple = 0x00000004
    };

    public enum TPOperationFlag
    {
        Pick = 0x00000001,
        Drag = 0x00000002,
        ContextMenu = 0x00000004
    };

    public enum ToolType
    {
        Normal = 1,
        Flyout = 2,
        Text = 3,
        Separator = 4
    };

    /// <summary>
    /// C# structs default to sequential layout, so this is two consecutive 32-bit ints, matching
    /// the native POINTL passed by value in the drag and drop calls.
    /// </summary>
    [ComVisible(true)]
    public struct POINTL
    {
        public int x;
        public int y;
    }

    public struct ToolItemInfo
    {
        public Guid ItemId;
        public string Name;
        public string Description;
    }

    /// <summary>
    /// A flags enumeration with None as 0 and a single option bit defined.
    /// </summary>
    [Flags]
    public enum ZcTcSettings
    {
        None = 0,
        MakeMultipleLoadsReadOnly = 1,
    };

    #endregion
}

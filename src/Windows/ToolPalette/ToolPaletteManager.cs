using System;
using System.Runtime.InteropServices;

using EvnoTec.ZaldeLix.Runtime;
using ZcTc;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    /// <summary>
    /// Defines class ToolPaletteManager, Represents a singleton of palette
    /// engine client services for the application;
    /// This object is not directly created but obtained from ToolPaletteHost object, 
    /// which is always in ZcApp object 
    /// </summary>
    /// <remarks>
    ///  The following sample creates a custom tool palette.
    /// </remarks>
    /// <code>
    /// ToolPaletteManager mng = ToolPaletteManager.Manager;
    /// mng.LoadCatalogs (CatalogTypeFlags.FileCatalogs, LoadFlags.User);
    /// </code>
    /// <code>
    /// CatalogFolder root = new CatalogFolder();
    /// CatalogTool tool = new CatalogTool(root);
    /// root.Add (tool);
    /// 
    /// Scheme scheme = new Scheme (); // Create the supplied scheme;
    /// scheme.InputFilter = SchemeFilter.FileName;
    /// scheme.OutputFilter = SchemeFilter.FileName;
    /// scheme.NamingPriority = SchemeNameMode.UseFileNames;
    /// Scheme.SetupWorkspaceLocation (scheme);
    /// 
    /// mng.Schemes.Add(scheme);
    /// 
    /// mng.Catalogs.Add(root);
    /// mng.SaveCatalogs(CatalogTypeFlags.FileCatalogs, SaveFlags.User);
    /// </code>
    [Wrapper("ZcTcManager")]
    public sealed class ToolPaletteManager : DisposableWrapper
    {
        #region Methods
        internal unsafe new ZcTcManager* GetImpObj()
        {
            return (ZcTcManager*)this.UnmanagedObject.ToPointer();
        }

        internal static ToolPaletteManager Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)]bool bAutoDelete)
        {
            return new ToolPaletteManager(unmanagedPointer, bAutoDelete);
        }

        protected internal ToolPaletteManager(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)]bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }

        /// <summary>
        /// Left empty on purpose: the manager is an engine singleton and must never be deleted from
        /// managed code.
        /// </summary>
        protected override sealed void DeleteUnmanagedObject()
        {
        }
        /// <summary>
        /// Causes the specified catalogs to be loaded from the disk into the application.
        /// </summary>
        /// <param name="flags">the type of catalogs to load</param>
        /// <param name="options">given location</param>
        public unsafe void LoadCatalogs(CatalogTypeFlags flags, LoadFlags options)
        {
            // Both enums are widened to uint through int, so their numeric values pass unchanged
            // to the engine.
            Interop.CheckBoolean(GetImpObj()->load((uint)(int)flags, (uint)(int)options));
        }


        /// <summary>
        /// Causes all file-based catalogs to be loaded from the disk into the application.
        /// </summary>
        public unsafe void LoadCatalogs()
        {
            // Hard-coded defaults: catalog type flags 3 and load flag 1, passed to the engine
            // unchanged.
            Interop.CheckBoolean(GetImpObj()->load(3u, 1u));
        }

        /// <summary>
        /// Causes all currently loaded file catalogs to be saved to disk using location defined by SaveFlags.
        /// </summary>
        /// <param name="flags">the type of catalog to save</param>
        /// <param name="options">a given location</param>
        public unsafe void SaveCatalogs(CatalogTypeFlags flags, SaveFlags options)
        {
            Interop.CheckBoolean(GetImpObj()->save((uint)(int)flags, (uint)(int)options));
        }

        /// <summary>
        /// Causes all currently loaded file catalogs to be saved to disk.
        /// </summary>
        public unsafe void SaveCatalogs()
        {
            // Saves with the same fixed flag values 3 and 1 that the parameterless LoadCatalogs
            // uses.
            Interop.CheckBoolean(GetImpObj()->save(3u, 1u));
        }

        /// <summary>
        /// Causes all catalogs specified by CatalogTypeFlags to be unloaded from the application.
        /// </summary>
        /// <remarks>
        /// This function does not delete the corresponding files from the disk.
        /// If a palette engine catalog was unloaded and not saved,
        /// then LoadCatalogs will cause the previous version of the catalog to be restored from the disk.
        /// </remarks>
        /// <param name="flags">the type of catalogs to unload</param>
        public unsafe void UnloadCatalogs(CatalogTypeFlags flags)
        {
            // Only unloads from memory; unsaved changes are lost and the next load reads the disk
            // copy.
            Interop.CheckBoolean(GetImpObj()->unload((uint)(int)flags));
        }

        /// <summary>
        /// Causes all file-based catalogs to be unloaded from the application.
        /// </summary>
        public unsafe void UnloadCatalogs()
        {
            // Uses catalog type flags 3, the same value as the other parameterless overloads.
            Interop.CheckBoolean(GetImpObj()->unload(3u));
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the collection of schemes in the current application.
        /// </summary>
        public unsafe SchemeCollection Schemes
        {
            get
            {
                // Each access builds a new collection over the same engine pointer; the collection
                // holds no state of its own.
                return new SchemeCollection(this.GetImpObj());
            }
        }

        /// <summary>
        /// Gets the shape catalog.
        /// </summary>
        public unsafe CatalogItem ShapeCatalog
        {
            get
            {
                return CatalogItem.Create(new IntPtr(GetImpObj()->getShapeCatalog()), false);
            }
        }

        /// <summary>
        /// Gets the path of the shape catalog.
        /// </summary>
        public unsafe String ShapeCatalogFile
        {
            get
            {
                // Paths longer than the 1024-character buffer cannot be returned; a failing engine
                // call is raised by CheckBoolean.
                char* buffer = stackalloc char[1024];
                Interop.CheckBoolean(GetImpObj()->getShapeCatalogPath(buffer, 1024));
                return new string(buffer);
            }
        }

        /// <summary>
        /// Gets the path of the stock tool catalog.
        /// </summary>
        public unsafe String StockToolCatalogPath
        {
            get
            {
                char* buffer = stackalloc char[1024];
                Interop.CheckBoolean(GetImpObj()->getStockToolCatalogPath(buffer, 1024));
                return new string(buffer);
            }
        }

        /// <summary>
        /// Gets the path of the catalogs.
        /// </summary>
        public unsafe String CatalogPath
        {
            get
            {
                char* buffer = stackalloc char[1024];
                Interop.CheckBoolean(GetImpObj()->getPath(buffer, 1024));
                return new string(buffer);
            }
        }

        /// <summary>
        /// Gets the collection of the user catalogs.
        /// </summary>
        public unsafe CatalogItemCollection Catalogs
        {
            get
            {
                // false selects the user catalogs; the stock tool catalogs use true.
                return new CatalogItemCollection(this.GetImpObj(), false);
            }
        }

        /// <summary>
        /// Gets the collection of the stock tool catalogs.
        /// </summary>
        public unsafe CatalogItemCollection StockToolCatalogs
        {
            get
            {
                return new CatalogItemCollection(this.GetImpObj(), true);
            }
        }

        /// <summary>
        /// Gets the singleton of tool palette manager.
        /// </summary>
        public unsafe static ToolPaletteManager Manager
        {
            get
            {
                // Each call wraps the same engine pointer in a new non-owning wrapper, so
                // instances are not reference-equal.
                return ToolPaletteManager.Create(new IntPtr(Module1.ZcTcGetManager()), false);
            }
        }
        #endregion

    }
}

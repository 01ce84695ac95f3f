using System;

using System.Collections;





using System.Runtime.CompilerServices;

using System.Runtime.ExceptionServices;

using System.Runtime.InteropServices;

using System.Windows.Forms;



using EvnoTec.ZaldeLix.ApplicationServices;

using EvnoTec.ZaldeLix.Colors;

using EvnoTec.ZaldeLix.DatabaseServices;

using EvnoTec.ZaldeLix.EditorInput;

using EvnoTec.ZaldeLix.Runtime;



namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    /// <summary>
    /// User-defined tools derive from CustomTool and not from any of the
    /// ZcXX classes.  The CustomTool base class has stubs that must be
    /// implemented in a derived class to get a working tool.
    /// </summary>
    [ComVisible(true)]
    public abstract partial class CustomToolBase : IDisposable, IZcadTool, IZcadStockTool, IDropTarget, IZcPiPropertyUnspecified, IZcPiPropertyDisplay, IOPMPropertyExtension, IZcadToolContextMenu, IPerPropertyBrowsing, IOPMPropertyDialog, IZcadToolFlyoutShape
    {
        #region Private Fields

        /// <summary>
        /// This object holds tool properties while editing a custom tool.
        /// This member holds a reference to an object obtained from unmanaged code
        /// and therefore must always be protected from inappropriate access.
        /// DO NOT access this member except from the IZcadTool property editing
        /// interface implementation.
        /// </summary>
        private IZcadToolProperties m_pZcadToolProp;

        /// <summary>
        /// Cached from the tool properties in SetToolProperties to avoid marshalling on every read.
        /// </summary>
        private Guid m_CurrentShapeId;

        private Guid m_flyoutPackageId;

        private string m_FlyoutTools;

        private string m_toolname;

        private string m_toolimage;

        private Guid m_toolguid;

        /// <summary>
        /// Filled by initPerPropDisplayVector() in the constructor.
        /// </summary>
        private unsafe DispVectorWrapper* m_dispVectorWrapper;

        /// <summary>
        /// Clipboard format id registered once per instance; RegisterClipboardFormatW returns the
        /// same id for the same name within a session.
        /// </summary>
        private ushort m_mcfZaldeLix;

        private bool m_initialized;

        private Color m_Color;

        private string m_szLayer;

        private uint m_dispColor;

        private int m_dispLayer;

        private int m_dispFlyout;

        /// <summary>
        /// Ints used as flags: 1 means the color or layer is still unspecified.
        /// </summary>
        private int m_bColorUnspecified;

        private int m_bLayerUnspecified;

        private unsafe HWND__* m_hWndEditWindow;

        private unsafe HWND__* m_hPreviewWnd;

        private readonly ArrayList m_ToolMap;

        /// <summary>
        /// This member holds a reference to an object obtained from unmanaged code
        /// and therefore must be always protected from unprotected access.
        /// </summary>
        private object m_pZcadToolImpl;

        #endregion

        #region Public Properties

        /// <summary>
        /// EditMode of the ZcadTool; not used by ZCAD.
        /// Derived class may optionally implement this.
        /// </summary>
        public virtual int EditMode => 0;

        /// <summary>
        /// Get the IZcadStockTool object of the tool, which is used internally by ZCAD.
        /// Derived class may optionally implement this.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        virtual public Object GetStockTool()
        {
            // The tool acts as its own stock tool, since this class also implements
            // IZcadStockTool.
            return this;
        }

        /// <summary>
        /// Set the properties of a ZcadTool object.
        /// Derived class may optionally implement this.
        /// </summary>
        virtual public void SetToolProperties([In, MarshalAs(UnmanagedType.IUnknown)] object toolProperties)
        {
            // A direct cast throws InvalidCastException if the object lacks IZcadToolProperties; a
            // null argument passes through and is caught below.
            IZcadToolProperties pProp = (IZcadToolProperties)toolProperties;

            // We hold a reference to the tool properties
            // while editing, so that we can set edit status
            // in our tool properties in the GetToolProperty and PutToolProperty
            // methods
            m_pZcadToolProp = pProp;
            // The reference is stored before this check, so a null argument leaves the field null
            // and then throws.
            if (null == pProp)
            {
                throw new System.InvalidCastException();
            }

            // we have a cache to store these properties because they may be called
            // a lot during the palette initiating and enumeration, so we'll trade
            // off having to cache them by avoiding continuallly marshalling across
            // these core interface boundaries during loading
            m_flyoutPackageId = pProp.ShapePackageId;

            m_CurrentShapeId = m_pZcadToolProp.CurrentShapeId;

            // Keeps this object reachable until the COM calls above have completed.
            GC.KeepAlive(this);
        }
        #endregion

        /// <summary>
        /// Derived class may optionally implement this.
        /// Notifies the custom tool that an entity has been dropped with this side effect tool
        /// on it.  The custom should return true to leave the tool in the palette or false to
        /// have the set removed - destroyed really.  The custom tool is responsible for this.
        /// The default return is false, which will delete the tool.
        /// </summary>  
        /// <param name="entity"> object that has been dropped </param>
        /// <returns> " Delete tool " - boolean </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool DropCallback(Entity entity)
        {
            // False tells the caller to delete the tool after the drop.
            return false;
        }

        /// <summary>
        /// return true to make sure that ZCAD doesn't stop palette operation
        /// because it thinks it crashed.
        /// Derived class may optionally implement this.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ExecuteCallback()
        {
            // By default reports false; derived tools return true when execution succeeds.
            return false;
        }

        #region Public Properties
        /// <summary>
        /// Gets or sets Currentshapeid.
        /// </summary>
        public Guid CurrentShapeId
        {
            [ComVisible(false)]
            get
            {
                return m_CurrentShapeId;
            }
            [ComVisible(false)]
            set
            {
                m_CurrentShapeId = value;
            }
        }

        /// <summary>
        /// Gets or sets Flayoutpackageid.
        /// </summary>
        public Guid FlayoutPackageID
        {
            [ComVisible(false)]
            get
            {
                return m_flyoutPackageId;
            }
            [ComVisible(false)]
            set
            {
                m_flyoutPackageId = value;
            }
        }

        /// <summary>
        /// Gets the image for the tool.
        /// </summary>
        public string ToolImage
        {
            [ComVisible(false)]
            get
            {
                return m_toolimage;
            }
        }

        /// <summary>
        /// Gets the name of the tool.
        /// </summary>
        public string ToolName
        {
            [ComVisible(false)]
            get
            {
                return m_toolname;
            }
        }

        /// <summary>
        /// Gets the guid of the tool. At the moment the tool's
        /// guid is also its fileguid and its guid.
        /// </summary>
        public Guid ToolGuid
        {
            [ComVisible(false)]
            get
            {
                return m_toolguid;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new tool.
        /// </summary>
        protected unsafe CustomToolBase()
        {
            m_pZcadToolProp = null;
            m_CurrentShapeId = Guid.Empty;
            m_flyoutPackageId = Guid.Empty;
            m_FlyoutTools = "";
            m_toolname = "";
            m_toolguid = System.Guid.Empty;

            m_dispVectorWrapper = null;
            // The format name comes from the host application, so drag and drop data is recognized
            // by the same format id.
            m_mcfZaldeLix = (ushort)(MFCMIFC80.RegisterClipboardFormatW(MFCMIFC80.zcedClipFormatName()));
            m_initialized = false;

            m_Color = new EvnoTec.ZaldeLix.Colors.Color();
            // Layer "0" is the default layer name; the unspecified flags below mark color and
            // layer as not yet set by the user.
            m_szLayer = "0";
            m_dispColor = 0;
            m_dispLayer = 0;
            m_bColorUnspecified = 1;
            m_bLayerUnspecified = 1;

            m_hWndEditWindow = null;
            m_hPreviewWnd = null;
            // The outer list is a copy of an empty list, so it starts empty and is owned only by
            // this instance.
            m_ToolMap = new ArrayList(new ArrayList());

            m_pZcadToolImpl = null;

            // Initialize the dispVector
            initTool();
            initPerPropDisplayVector();
        }
        #endregion
        /// <summary>
        /// Lets failures from native code during teardown reach this method instead of bypassing
        /// it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]

        private void DisposeTool()
        {
            FinalizeTool();
        }

        #region NonPublic Members
        private unsafe int GetClipInfo(COleDataObject* data, tagClipboardInfo* pClipboardInfo)
        {
            return 0;
        }


        private unsafe ZcTcPackage* GetCustomShapePackage(ZcTcCatalog* pCatalog, sbyte* szPackageName)
        {
            return null;
        }

        private unsafe int GetFlyoutTool(ZcTcTool** pFlyoutTool)
        {
            return 0;
        }

        private unsafe IUnknown* getIUnknown()
        {
            return null;
        }

        private int GetPropertyTypeInfo()
        {
            return 0;
        }

        private unsafe HINSTANCE__* GetResourceInstance()
        {
            return null;
        }

        private unsafe int GetToolProperty(int index, tagVARIANT* vValue)
        {
            // Returns E_NOTIMPL as an HRESULT, so native callers see the operation as unsupported.
            return -2147467263;
        }

        private unsafe int GetUnknownArrays(int nCount, IUnknown** pObjUnkArray, tagVARIANT* pStatUnkArray, tagVARIANT* pDynPMUnkArrays)
        {
            return 0;
        }

        private unsafe int GuidFromString(sbyte* pszGuid, _GUID* id)
        {
            return 0;
        }

        private unsafe int LoadFromFlyout(IUnknown* pXmlElement)
        {
            // Returns E_NOTIMPL: loading from a flyout element is not supported by this base.
            return -2147467263;
        }

        private unsafe int LoadPropertyValue(IXMLDOMNode* pNode, int index)
        {
            return 0;
        }

        private int PutToolProperty(int index, tagVARIANT vValue)
        {
            // Returns E_NOTIMPL as an HRESULT.
            return -2147467263;
        }

        private unsafe int SavePropertyValue(IXMLDOMNode* pNode, int index)
        {
            return 0;
        }

        private unsafe int StringFromGuid(_GUID* id, ATL.CComBSTR* bstr)
        {
            return 0;
        }
        #endregion

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Explicit disposal and finalization take separate paths; both end in FinalizeTool().
            if (disposing)
            {
                DisposeTool();
            }
            else
            {
                FinalizeTool();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is skipped because teardown already ran.
            GC.SuppressFinalize(this);
        }
    }
}

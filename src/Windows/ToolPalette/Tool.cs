using System;
using System.Runtime.InteropServices;

using EvnoTec.ZaldeLix.Runtime;
using ZcTc;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    [Wrapper("ZcTcTool")]
    public sealed class Tool : CatalogItem
    {
        #region Methods
        internal unsafe new ZcTcTool* GetImpObj()
        {
            return (ZcTcTool*)this.UnmanagedObject.ToPointer();
        }

        internal static new Tool Create(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool bAutoDelete)
        {
            return new Tool(unmanagedPointer, bAutoDelete);
        }

        protected internal Tool(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }

        /// <summary>
        /// Indicate whether the Tool has a flyout menu or not.
        /// </summary>
        /// <param name="useFlyout">Designates whether uses a flyout menu or not.</param>
        public unsafe void EnableFlyout([MarshalAs(UnmanagedType.U1)] bool useFlyout)
        {
            Interop.CheckBoolean(GetImpObj()->enableFlyout(useFlyout ? 1 : 0));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the id of the current shape tool.
        /// </summary>
        public unsafe Guid CurrentShapeGuid
        {
            get
            {
                // Wraps the current shape without taking ownership; a tool without a current shape
                // (no shape package) gives a null pointer, which takes the Guid.Empty branch.
                ZcTcTool* shape = GetImpObj()->getCurrentShape();
                Tool tool = (shape == null) ? null : Tool.Create(new IntPtr(shape), false);
                if (null == tool)
                {
                    return Guid.Empty;
                }

                return tool.ID;
            }
        }

        /// <summary>
        /// Gets the instance of the current shape tool.
        /// </summary>
        public unsafe Tool CurrentShape
        {
            get
            {
                return Tool.Create(new IntPtr(GetImpObj()->getCurrentShape()), false);
            }
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException();
                }

                // Fails through CheckBoolean if the engine rejects the shape.
                Interop.CheckBoolean(GetImpObj()->setCurrentShape(value.GetImpObj()));
            }
        }

        /// <summary>
        /// Gets the shape package of the tool.
        /// </summary>
        public unsafe CatalogItem ShapePackage
        {
            get
            {
                // The returned item is not owned by the wrapper, so disposing it leaves the engine
                // object alive.
                return CatalogItem.Create(new IntPtr(GetImpObj()->getShapePackage()), false);
            }
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException();
                }

                Interop.CheckBoolean(GetImpObj()->setShapePackage(value.GetImpObj()));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Tool has a flyout menu or not.
        /// </summary>
        public unsafe bool IsFlyoutEnabled
        {
            [return : MarshalAs(UnmanagedType.U1)]
            get
            {
                // The engine reports the flag as an integer; any non-zero value means enabled.
                return GetImpObj()->isFlyoutEnabled() != 0 ? true : false;
            }
        }

        /// <summary>
        /// Gets or Sets the tool type.
        /// </summary>
        public unsafe ToolType ToolType
        {
            get
            {
                // The managed and engine ToolType enums are cast directly, so their numeric values
                // must stay aligned.
                return (ToolType)GetImpObj()->getToolType();
            }
            set
            {
                Interop.CheckBoolean(GetImpObj()->setToolType((ZcTc.ToolType)value));
            }
        }

        /// <summary>
        /// Gets the file name of the stock tool.
        /// </summary>
        public unsafe Uri StockToolFileUrl
        {
            get
            {
                // The engine writes a null-terminated path into this 1024-char stack buffer; the
                // string constructor stops at the first null.
                char* buffer = stackalloc char[1024];
                Interop.CheckBoolean(GetImpObj()->getStockPath(buffer, 1024));
                // The Uri constructor throws UriFormatException if the returned path is empty or
                // not a valid URI.
                return new Uri(new string(buffer));
            }
        }

        /// <summary>
        /// Gets the instance of the stock tool.
        /// </summary>
        public unsafe StockTool StockTool
        {
            get
            {
                // The stock tool is engine-owned; false keeps the wrapper from deleting it.
                return EvnoTec.ZaldeLix.Windows.ToolPalette.StockTool.Create(new IntPtr(GetImpObj()->getStockTool()), false);
            }
        }

        #endregion
    }

    /// <summary>
    /// Defines the attribute class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ToolAttribute : Attribute
    {
        /// <summary>
        /// Stores the tool name and image exactly as given; neither is validated.
        /// </summary>
        string m_toolName;
        string m_toolImage;

        public ToolAttribute(string toolName, string toolImage)
        {
            m_toolName = toolName;
            m_toolImage = toolImage;
        }

        public string ToolImage
        {
            get
            {
                return m_toolImage;
            }
        }

        public string ToolName
        {
            get
            {
                return m_toolName;
            }
        }
    }
}

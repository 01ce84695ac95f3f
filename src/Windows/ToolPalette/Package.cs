/*
 * Wraps an unmanaged ZcTcPackage pointer as a CatalogItem. Create and the constructor pass the
 * pointer and its auto-delete flag on to the base class.
 */
using System;




using EvnoTec.ZaldeLix.Colors;

using EvnoTec.ZaldeLix.Runtime;



namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    /// <summary>
    /// A collection of tools.
    /// </summary>
    [Wrapper("ZcTcPackage")]
    public class Package : CatalogItem
    {
        #region Implementation details
        internal unsafe ZcTcPackage* GetImpObj()
        {
            // The cast assumes the wrapped pointer really points to a package.
            return (ZcTcPackage*)UnmanagedObject.ToPointer();
        }

        internal static Package Create(IntPtr unmanagedPointer, bool bAutoDelete)
        {
            return new Package(unmanagedPointer, bAutoDelete);
        }

        protected internal Package(IntPtr unmanagedObjPtr, bool autoDelete)
          : base(unmanagedObjPtr, autoDelete)
        {
        }
        #endregion
    }
}

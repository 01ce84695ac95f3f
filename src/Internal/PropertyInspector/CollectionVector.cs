/*
 * Wraps the native CCollectionVector as a DisposableWrapper subclass, offering a default
 * constructor and one that takes an initial size.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.PropertyInspector
{
    //==============================================================
    //==============================================================
    //==============================================================
    // Class EvnoTec::ZaldeLix::Internal::PropertyInspector::CollectionVector
    // Class CCollectionVector
    [Wrapper("CCollectionVector")]
    public class CollectionVector : DisposableWrapper
    {
        /// <summary>
        /// Empty override of the unmanaged-deletion hook, so disposal releases nothing through this
        /// class.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
        }

        public CollectionVector(int initialSize)
        {
        }

        public CollectionVector()
        {

        }
    }	// CCollectionVector
}

/*
 * Wraps the native CCollectableObject as a DisposableWrapper subclass, which CategoryCollectable
 * builds on.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.PropertyInspector
{
    //==============================================================
    //==============================================================
    //==============================================================
    // Class EvnoTec.ZaldeLix.Internal.PropertyInspector.CollectableObject
    // Class CCollectableObject
    [Wrapper("CCollectableObject")]
    public class CollectableObject : DisposableWrapper
    {
        /// <summary>
        /// Overrides DisposableWrapper's unmanaged-deletion hook with an empty body, so this class
        /// itself frees no native memory.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
        }

        public CollectableObject(){}
    }
}

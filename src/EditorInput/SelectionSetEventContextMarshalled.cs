using System.Runtime.ExceptionServices;
using System.Collections;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Selection set whose ids are handed over already marshalled; it is used only inside the
    /// library.
    /// </summary>
    internal sealed class SelectionSetEventContextMarshalled : SelectionSet
    {
        bool mbSubSSet;
        ObjectId[] mObjectIds;
	    /// <summary>
	    /// The native service pointer is held here but is never released in Cleanup.
	    /// </summary>
	    unsafe ZcEdSelectionSetService *mSSetService;
        /// <summary>
        /// Copies the ids out of the native array the host reports; a null array stores no ids.
        /// subSSet tells the set of objects just added or removed from the whole selection.
        /// </summary>
        internal unsafe SelectionSetEventContextMarshalled(Cd_ObjectId* objectIds, ZcEdSelectionSetService* ssetService, bool subSSet)
        {
            mbSubSSet = subSSet;
            mSSetService = ssetService;
            if (objectIds != null)
            {
                int length = objectIds->length();
                mObjectIds = new ObjectId[length];
                for (int i = 0; i < length; i++)
                {
                    mObjectIds[i] = objectIds->at(i);
                }
            }
        }
        void Cleanup()
        {
        }
        /// <summary>
        /// Only the ids are known, so the selection method is unavailable and there is no marker.
        /// </summary>
        public sealed override SelectedObject this[int index]
        {
            get {
                return new SelectedObject(mObjectIds[index], SelectionMethod.Unavailable, System.IntPtr.Zero);
            }
        }
        public sealed override IEnumerator GetEnumerator()
        {
            return new SelectedObjectEnumerator(this);
        }
        public sealed override ObjectId[] GetObjectIds()
        {
            // Returns the stored array itself, so callers that change it change this set.
            return mObjectIds;
        }
        public override int Count
        {
            get {
                // Throws when no id array was stored.
                return mObjectIds.Length;
            }
        }
        /// <summary>
        /// Lets a native fault during cleanup reach the finally block, so base disposal still runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Cleanup runs only on explicit disposal; the base class is disposed in either
                    // case.
                    Cleanup();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }
}

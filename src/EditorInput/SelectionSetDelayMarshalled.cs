using System.Runtime.ExceptionServices;
using System.Collections;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed partial class SelectionSetDelayMarshalled : SelectionSet
    {
        ZdsName mZdsName;
        int mLenght;
        ObjectId[] mObjIds;
        ArrayList mArrList;
        internal sealed override ZdsName GetZdsName()
        {
            // A zero first word means no name was stored here, so the base class supplies one.
            if (mZdsName.name1 != 0)
            {
                return mZdsName;
            }
            else
            {
                return base.GetZdsName();
            }
        }
        public sealed override IEnumerator GetEnumerator()
        {
            return new SelectedObjectEnumerator(this);
        }
        public AdsName Name
        {
            get {
                // Converts the stored name even when it is zero, without the fallback GetZdsName
                // uses.
                return ZdsName.FromZds(mZdsName);
            }
        }
        public override int Count
        {
            get {
                // Returns the stored length rather than a count taken from mObjIds.
                return mLenght;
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
                    // Native cleanup runs only on explicit disposal, never from the finalizer.
                    hoj();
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

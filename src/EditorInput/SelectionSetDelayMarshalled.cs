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
        /// <summary>
        /// The ids are copied, so a caller that changes its array afterwards does not change the
        /// set. No native set exists until one is asked for.
        /// </summary>
        internal SelectionSetDelayMarshalled(ObjectId[] ids)
        {
            mObjIds = (ObjectId[])ids.Clone();
            mLenght = mObjIds.Length;
        }
        /// <summary>
        /// Copies the ids out of a native id array; a null array gives an empty set.
        /// </summary>
        internal unsafe SelectionSetDelayMarshalled(Cd_ObjectId* objectIds)
        {
            int length = objectIds == null ? 0 : objectIds->length();
            mObjIds = new ObjectId[length];
            for (int i = 0; i < length; i++)
            {
                mObjIds[i] = objectIds->at(i);
            }
            mLenght = length;
        }
        /// <summary>
        /// A copy of the ids, in selection order.
        /// </summary>
        public sealed override ObjectId[] GetObjectIds()
        {
            return (ObjectId[])mObjIds.Clone();
        }
        /// <summary>
        /// The selected objects are made on first access and kept. Only the ids are known, so each
        /// is a non-graphical selection without a marker.
        /// </summary>
        public sealed override SelectedObject this[int index]
        {
            get {
                if (mArrList == null)
                {
                    ArrayList list = new ArrayList(mLenght);
                    for (int i = 0; i < mLenght; i++)
                    {
                        list.Add(new SelectedObject(mObjIds[i], SelectionMethod.NonGraphical, System.IntPtr.Zero));
                    }
                    mArrList = list;
                }
                return (SelectedObject)mArrList[index];
            }
        }
        /// <summary>
        /// Frees the native set stored with this set, if there is one.
        /// </summary>
        private unsafe void hoj()
        {
            if (mZdsName.name1 != 0)
            {
                ZdsName name = mZdsName;
                mZdsName = new ZdsName();
                Module1.zcedSSFree((long*)&name);
            }
        }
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

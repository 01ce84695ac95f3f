using System;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    [Wrapper("ZcEdXrefFileLock")]
    public sealed partial class XrefFileLock : DisposableWrapper
    {
        unsafe private ZcEdXrefFileLock* GetImpObj()
        {
            var p = UnmanagedObject;
            return (ZcEdXrefFileLock*)p.ToPointer();
        }

        /// <summary>
        /// A lock that holds no file yet.
        /// </summary>
        public unsafe XrefFileLock()
            : base((IntPtr)ZcEdXrefFileLock.create(), true)
        {
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            NativeMethods.delete(GetImpObj(), (ulong)sizeof(ZcEdXrefFileLock));
        }

        /// <summary>
        /// Locks the file of the xref that the selected block reference shows, for editing in place.
        /// </summary>
        public unsafe void LockFile(ObjectId selectedBlockId)
        {
            Interop.Check(GetImpObj()->lockFile(selectedBlockId));
        }

        /// <summary>
        /// The xref blocks, nested in the selected block reference's xref, whose files changed since
        /// they were loaded.
        /// </summary>
        public static unsafe ObjectIdCollection ConsistencyCheck(ObjectId selectedBlockId)
        {
            ObjectId[] outOfDate;
            Interop.Check(ZcEdXrefFileLock.consistencyCheck(selectedBlockId, out outOfDate));
            return new ObjectIdCollection(outOfDate);
        }

        /// <summary>
        /// Gives up the lock; unless skipSaveback the edits are saved back to the file, and with
        /// reload the xref is loaded again.
        /// </summary>
        public unsafe void ReleaseFile(bool skipSaveback, bool reload)
        {
            Interop.Check(GetImpObj()->releaseFile(skipSaveback, reload));
        }

        /// <summary>
        /// Loads the xref blocks' files again; xldDlgType -1 shows no dialog.
        /// </summary>
        public static unsafe void ReloadFile(ObjectIdCollection blocks, int xldDlgType)
        {
            ObjectId[] ids = new ObjectId[blocks.Count];
            blocks.CopyTo(ids, 0);
            Interop.Check(ZcEdXrefFileLock.reloadFile(ids, xldDlgType));
        }

        public unsafe void ReloadFile(int xldDlgType)
        {
            Interop.Check(GetImpObj()->reloadFile(xldDlgType));
        }

        /// <summary>
        /// Forwards unchanged to the static ConsistencyCheck.
        /// </summary>
        public static ObjectIdCollection ConsistencyCheckLocal(ObjectId selectedBlockId)
        {
            return ConsistencyCheck(selectedBlockId);
        }
        /// <summary>
        /// Shortcut that passes false and true to the two-argument overload.
        /// </summary>
        public void ReleaseFile()
        {
            ReleaseFile(false, true);
        }

        /// <summary>
        /// Passes -1 as the second argument, like the instance overload.
        /// </summary>
        public static void ReloadFile(EvnoTec.ZaldeLix.DatabaseServices.ObjectIdCollection blocks)
        {
            ReloadFile(blocks, -1);
        }

        public void ReloadFile()
        {
            this.ReloadFile(-1);
        }
    }
}

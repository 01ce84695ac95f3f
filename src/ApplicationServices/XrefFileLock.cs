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

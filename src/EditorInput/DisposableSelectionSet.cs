using System;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed partial class DisposableSelectionSet : IDisposable
    {
        private AdsName mAdsName;

        /// <summary>
        /// 不可修改选取集构造函数 | Disposable selection set constructor
        /// </summary>
        /// <param name="selectionSet"> 延迟转换选取集 | Delay Marshalled selection set</param>
        public DisposableSelectionSet(SelectionSetDelayMarshalled selectionSet)
        {
            // Only the set's name is kept; Cleanup, called from Dispose, releases whatever that
            // name refers to.
            mAdsName = selectionSet.Name;
        }
        /// <summary>
        /// Frees the native selection set the name refers to, once.
        /// </summary>
        private unsafe void Cleanup()
        {
            if (mAdsName.Name1 != 0)
            {
                long* name = stackalloc long[2];
                name[0] = mAdsName.Name1;
                name[1] = mAdsName.Name2;
                mAdsName = new AdsName();
                Module1.zcedSSFree(name);
            }
        }

        #region dispose

        protected void Dispose(bool disposing)
        {
            // Cleanup runs only for an explicit Dispose; the class has no finaliser that would
            // call it.
            if (disposing)
            {
                Cleanup();
            }
        }
        /// <summary>
        /// 清除 | Clear
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

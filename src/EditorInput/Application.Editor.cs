/*
 * Wraps the native input point, monitor result and point monitor pointers handed to a
 * point-monitor event, so that managed handlers can read the input context and add tooltip text.
 * The context wrapper is created on first use of Context. Dispose drops every pointer and disposes
 * that wrapper, so handlers must finish with the object before it is disposed.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class PointMonitorEventArgs : EventArgs, IDisposable
    {
        #region private member variables
        private InputPointContext mInputCtxt;
        /// <summary>
        /// These native pointers are not owned here: ClearMonitoredObject only nulls them and never
        /// frees them.
        /// </summary>
        private unsafe ZcEdInputPoint* mpInputPoint;
        private unsafe ZcEdInputPointMonitorResult* mpInputPointRet;
        private unsafe MgPointMonitorImp* mpMgPtMonitor;
        #endregion

        #region signatures
        internal unsafe PointMonitorEventArgs(
            ZcEdInputPoint* pInputPoint,
            ZcEdInputPointMonitorResult* pInputPointRet,
            MgPointMonitorImp* pMgPointMonitor
            )
        {
            mpInputPointRet = pInputPointRet;
            mpInputPoint = pInputPoint;
            // Left null so that the Context getter can build the wrapper lazily.
            mInputCtxt = null;
            mpMgPtMonitor = pMgPointMonitor;
        }
        #endregion

        #region private local functions
        private unsafe void ClearMonitoredObject()
        {
            mpInputPoint = null;
            mpInputPointRet = null;

            if (mInputCtxt != null)
                mInputCtxt.Dispose();

            mpMgPtMonitor = null;
        }
        #endregion

        #region properties
        /// <summary>
        /// To get the reference of InputPointContext
        /// </summary>
        public unsafe InputPointContext Context
        {
            get
            {
                // Built only on the first read; later reads return the same wrapper.
                if (mInputCtxt == null)
                    mInputCtxt = new InputPointContext(mpInputPoint);

                return mInputCtxt;
            }
        }
        #endregion

        #region member functions
        /// <summary>
        /// Adds text after the tooltip the host shows for the point.
        /// </summary>
        public unsafe void AppendToolTipText(string value)
        {
            // Dereferences the native result directly, so this needs an undisposed instance; after
            // Dispose the pointer is null.
            mpInputPointRet->appendToTooltipStr(value);
        }
        #endregion

        #region dispose pattern
        protected void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing is released.
            if (disposing)
                ClearMonitoredObject();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

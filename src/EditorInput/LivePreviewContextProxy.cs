/*
 * Forwards live-preview context notifications to a managed delegate. OnNotify wraps the native
 * parameter, puts it first, appends the extra parameters given at construction, and then invokes
 * the delegate late-bound. Dispose follows the standard dispose pattern and suppresses
 * finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public class LivePreviewContextProxy : IDisposable
    {
        #region private member variables
        private Delegate m_callback;
        private unsafe ZcMgdLivePreviewContextReactor* m_pReactor;
        /// <summary>
        /// Passed after the context parameter on every notification, in the order given.
        /// </summary>
        private Object[] m_pParameters;
        private unsafe ZcEdLivePreviewContext* m_pContext;
        #endregion

        #region signatures
        public unsafe LivePreviewContextProxy(
            string contextName,
            Delegate callback,
            params object[] parameters)
        {
            m_callback = callback;
            m_pReactor = null;
            m_pParameters = parameters;
            m_pContext = null;
        }
        #endregion

        #region private local functions
        private void FinalClean()
        {

        }

        private void CleanUp()
        {
            this.FinalClean();
        }
        #endregion

        #region virtual member functions

        /// <summary>
        /// The attribute lets this method catch corrupted-state exceptions raised by native code
        /// under .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.CleanUp();
            }
            else
            {
                this.FinalClean();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal virtual unsafe void OnNotify(
            ZcEdLivePreviewContextParameter* pParameter)
        {
            // One slot more than the extra parameters: with two extras, args is [context, p0, p1].
            object[] args = new object[m_pParameters.Length + 1];
            int index;

            LivePreviewContextParameter parameter =
                new LivePreviewContextParameter(pParameter);
            args[0] = parameter;
            for (index = 0; index < m_pParameters.Length; ++index)
                args[index + 1] = m_pParameters[index];

            // The callback's signature must accept this argument list, or DynamicInvoke throws.
            m_callback.DynamicInvoke(args);
        }
        #endregion
    }
}

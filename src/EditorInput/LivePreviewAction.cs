/*
 * Queues an arbitrary delegate as a live-preview action: Execute calls it late-bound with the
 * stored arguments.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed partial class LivePreviewAction : LivePreviewActionBase
    {
        #region private member variables
        private object[] m_args;
        private Delegate m_method;
        #endregion

        #region signatures
        /// <summary>
        /// Execute invokes the method with these arguments.
        /// </summary>
        public LivePreviewAction(Delegate method, params object[] args)
        {
            if (null == method)
                throw new ArgumentNullException("method");
            this.m_method = method;
            // Kept as passed; with no extra arguments, params supplies an empty array.
            this.m_args = args;
        }
        #endregion

        #region memebr functions
        /// <summary>
        /// To execute
        /// </summary>
        public sealed override void Execute()
        {
            // DynamicInvoke checks the arguments against the delegate's parameters at run time. A
            // mismatch throws, and exceptions from the target arrive wrapped in
            // TargetInvocationException.
            this.m_method.DynamicInvoke(m_args);
        }
        #endregion
    }
}

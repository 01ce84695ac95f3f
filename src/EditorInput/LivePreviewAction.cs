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

        #region memebr functions
        /// <summary>
        /// To execute
        /// </summary>
        public sealed override void Execute()
        {
            this.m_method.DynamicInvoke(m_args);
        }
        #endregion
    }
}

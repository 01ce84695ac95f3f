using System;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// 非模式操作参数 | ModelessOperation Event Parameter
    /// </summary>
    public sealed class ModelessOperationEventArgs : EventArgs
    {
        readonly string m_context;
        /// <summary>
        /// 非模式操作参数构造函数
        /// </summary>
        /// <param name="context">非模式操作含义</param>
        internal ModelessOperationEventArgs(string context)
        {
            // Stored as given; null is allowed.
            this.m_context = context;
        }

        /// <summary>
        /// 非模式操作含义 | context of ModelessOperation
        /// </summary>
        public string Context
        {
            get
            {
                return this.m_context;
            }
        }
    }
}

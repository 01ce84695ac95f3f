using System;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// 长事务事件参数 | Event Parameter of Long Transaction 
    /// </summary>
    public sealed class LongTransactionEventArgs : EventArgs
    {
        /// <summary>
        /// Stored as given, with no null check.
        /// </summary>
        private LongTransaction m_pLongTransaction;
        /// <summary>
        /// 长事务事件参数构造函数
        /// </summary>       
        /// <param name="longTrans">长事务</param>
        public LongTransactionEventArgs(LongTransaction longTrans)
        {
            m_pLongTransaction = longTrans;

        }
        /// <summary>
        /// 长事务 | Long Transaction
        /// </summary>
        public LongTransaction Transaction
        {
            get
            {
                return this.m_pLongTransaction;
            }
        }
    }
}

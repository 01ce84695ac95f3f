using System;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// 事件参数
    /// </summary>
    public sealed class LayoutSwitchedEventArgs : EventArgs
    {
        /// <summary>
        /// Set once at construction and may be null if the caller passes null.
        /// </summary>
        readonly string m_newLayout;

        /// <summary>
        /// 事件参数构造函数 | Event parameter constructor
        /// </summary>
        /// <param name="newLayout">新图纸名称 | new layout name</param>
        internal LayoutSwitchedEventArgs(string newLayout)
        {
            this.m_newLayout = newLayout;
        }

        /// <summary>
        /// 新图纸名称 | new layout name
        /// </summary>
        public string NewLayout
        {
            get
            {
                return this.m_newLayout;
            }
        }
    }
}

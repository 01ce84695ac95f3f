using System;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// 图纸转换事件参数 | Layout switching event Parameter
    /// </summary>
    public sealed class LayoutSwitchingEventArgs : EventArgs
    {
        readonly string m_newLayout;
        readonly string m_oldLayout;

        /// <summary>
        /// 事件参数构造函数 | Event parameter constructor
        /// </summary>
        /// <param name="oldLayout">原图纸名称 | original layout name</param>
        /// <param name="newLaout">新图纸名称 | new layout name</param>
        internal LayoutSwitchingEventArgs(string oldLayout, string newLaout)
        {
            this.m_newLayout = newLaout;
            this.m_oldLayout = oldLayout;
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

        /// <summary>
        /// 原图纸名称 | original layout name
        /// </summary>
        public string OldLayout
        {
            get
            {
                return this.m_oldLayout;
            }
        }
    }

}

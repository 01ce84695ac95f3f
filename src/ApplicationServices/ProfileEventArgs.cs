using System;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// 事件参数
    /// </summary>
    public sealed class ProfileEventArgs : EventArgs
    {
        private string m_profileName;

        /// <summary>
        /// 事件参数构造函数 | Event parameter constructor
        /// </summary>
        /// <param name="profileName">配置名 | profilename</param>
        internal ProfileEventArgs(string profileName)
        {
            // Stored as given with no null check.
            this.m_profileName = profileName;
        }

        /// <summary>
        /// 配置名 | profilename
        /// </summary>
        public string ProfileName
        {
            get
            {
                return this.m_profileName;
            }
        }
    }
}

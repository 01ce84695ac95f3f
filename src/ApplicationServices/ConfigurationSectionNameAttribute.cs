using System;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Names the configuration section in which a dialog's settings are kept, instead of the
    /// dialog type's full name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ConfigurationSectionNameAttribute : Attribute
    {
        private string m_name;

        public ConfigurationSectionNameAttribute(string name)
        {
            m_name = name;
        }

        public string Name
        {
            get { return m_name; }
        }
    }
}

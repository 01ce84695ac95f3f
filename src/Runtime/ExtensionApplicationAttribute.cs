using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    /// <summary>
    /// Names the plug-in's IExtensionApplication type, so that the loader need not search for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ExtensionApplicationAttribute : Attribute
    {
        private Type m_type;

        public ExtensionApplicationAttribute(Type type)
        {
            m_type = type;
        }

        public Type Type
        {
            get { return m_type; }
        }
    }
}

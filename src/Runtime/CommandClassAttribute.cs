using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    /// <summary>
    /// Names a type whose methods hold commands. An assembly that carries any of these has only the
    /// named types scanned.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class CommandClassAttribute : Attribute
    {
        private Type m_type;

        public CommandClassAttribute(Type type)
        {
            m_type = type;
        }

        public Type Type
        {
            get { return m_type; }
        }
    }
}

/*
 * Assembly-level attribute that records one type, read back through Type; an assembly may repeat
 * it to record several types.
 */
namespace EvnoTec.ZaldeLix.Runtime
{
    using System;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true, Inherited=false)]
    public sealed class JavaScriptClassAttribute : Attribute
    {
        private Type m_type;

        // This is a positional argument
        public JavaScriptClassAttribute(Type name) {
            m_type = name;
        }

        public Type Type {
            get { return m_type; }
        }
    }
}

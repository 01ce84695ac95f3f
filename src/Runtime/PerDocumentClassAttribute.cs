/*
 * Assembly-level attribute that records one type, read back through Type; the assembly may apply
 * it several times to record several types.
 */
namespace EvnoTec.ZaldeLix.Runtime
{
    using System;
    using EvnoTec.ZaldeLix.ApplicationServices;

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true, Inherited=false)]
    public sealed class PerDocumentClassAttribute : Attribute
    {
        private Type m_type;

        // This is a positional argument
        public PerDocumentClassAttribute(Type name) {
            m_type = name;
        }

        public Type Type {
            get { return m_type; }
        }
    }
}

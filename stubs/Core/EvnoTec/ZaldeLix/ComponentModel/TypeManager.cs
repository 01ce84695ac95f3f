// Stand-in for the host's ComponentModel library: the registry of what is known of the wrapped
// types beyond their .NET properties. A type's entry is made when it is first asked for; from then
// on System.ComponentModel's TypeDescriptor describes the type (and the types derived from it)
// with the properties added to it and, for an instance of the type itself, the properties of its
// per-instance providers, after its own .NET properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.ComponentModel
{
    public sealed class TypeManager
    {
        private static TypeManager s_instance;
        private readonly Dictionary<Type, ManagedTypeDescriptor> m_types = new Dictionary<Type, ManagedTypeDescriptor>();

        private TypeManager()
        {
        }

        public static TypeManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new TypeManager();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// The type's entry, made on the first request; null for a null type.
        /// </summary>
        public ITypeDescriptor this[Type type]
        {
            get
            {
                if (type == null)
                {
                    return null;
                }
                ManagedTypeDescriptor descriptor;
                if (!m_types.TryGetValue(type, out descriptor))
                {
                    descriptor = new ManagedTypeDescriptor(type);
                    m_types.Add(type, descriptor);
                    TypeDescriptor.AddProvider(new TypeManagerDescriptionProvider(this), type);
                }
                return descriptor;
            }
        }

        /// <summary>
        /// The entries of the type and of its base types, the type's own first.
        /// </summary>
        internal List<ManagedTypeDescriptor> Chain(Type type)
        {
            List<ManagedTypeDescriptor> chain = new List<ManagedTypeDescriptor>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                ManagedTypeDescriptor descriptor;
                if (m_types.TryGetValue(t, out descriptor))
                {
                    chain.Add(descriptor);
                }
            }
            return chain;
        }
    }
}

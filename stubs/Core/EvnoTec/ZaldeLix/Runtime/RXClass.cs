// Stand-in for the host's Runtime library: the runtime class of a wrapped native type.
using System;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.Runtime
{
    public sealed class RXClass : RXObject
    {
        private static readonly Dictionary<Type, RXClass> s_classes = new Dictionary<Type, RXClass>();
        private readonly Type m_type;

        private unsafe RXClass(Type type)
            : base((IntPtr)NativeHeap.Alloc(typeof(RXClass), 8), false)
        {
            m_type = type;
        }

        internal static RXClass For(Type type)
        {
            RXClass rxClass;
            if (!s_classes.TryGetValue(type, out rxClass))
            {
                rxClass = new RXClass(type);
                s_classes.Add(type, rxClass);
            }
            return rxClass;
        }

        internal static IReadOnlyDictionary<string, RXClass> All()
        {
            Dictionary<string, RXClass> classes = new Dictionary<string, RXClass>();
            foreach (RXClass rxClass in s_classes.Values)
            {
                classes[rxClass.Name] = rxClass;
            }
            return classes;
        }

        public string Name
        {
            get
            {
                object[] attributes = m_type.GetCustomAttributes(typeof(WrapperAttribute), false);
                return attributes.Length != 0 ? ((WrapperAttribute)attributes[0]).WrappedClass : m_type.Name;
            }
        }

        public bool IsDerivedFrom(RXClass other)
        {
            return other.m_type.IsAssignableFrom(m_type);
        }
    }
}

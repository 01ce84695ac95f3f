// Stand-in for the host's ComponentModel library: tells System.ComponentModel's TypeDescriptor
// the properties of a type the TypeManager has an entry for: the type's .NET properties, then
// the properties added to it and to its base types, then, for an instance, those of the
// per-instance providers registered for the instance's own type. A name already given is not
// given again.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.ComponentModel
{
    internal sealed class TypeManagerDescriptionProvider : TypeDescriptionProvider
    {
        private readonly TypeManager m_manager;

        /// <summary>
        /// The parent is the reflection provider of object, so the type's public properties come
        /// first.
        /// </summary>
        public TypeManagerDescriptionProvider(TypeManager manager)
            : base(TypeDescriptor.GetProvider(typeof(object)))
        {
            m_manager = manager;
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new Descriptor(base.GetTypeDescriptor(objectType, instance), m_manager, objectType, instance);
        }

        private sealed class Descriptor : CustomTypeDescriptor
        {
            private readonly TypeManager m_manager;
            private readonly Type m_type;
            private readonly object m_instance;

            public Descriptor(ICustomTypeDescriptor parent, TypeManager manager, Type type, object instance)
                : base(parent)
            {
                m_manager = manager;
                m_type = instance == null ? type : instance.GetType();
                m_instance = instance;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
                HashSet<string> names = new HashSet<string>();
                foreach (PropertyDescriptor property in base.GetProperties(attributes))
                {
                    if (names.Add(property.Name))
                    {
                        properties.Add(property);
                    }
                }
                List<ManagedTypeDescriptor> chain = m_manager.Chain(m_type);
                foreach (ManagedTypeDescriptor entry in chain)
                {
                    foreach (PropertyDescriptor property in entry.Properties)
                    {
                        if (names.Add(property.Name))
                        {
                            properties.Add(property);
                        }
                    }
                }
                if (m_instance != null)
                {
                    foreach (ManagedTypeDescriptor entry in chain.FindAll(d => d.Type == m_type))
                    {
                        foreach (IPropertyProvider provider in entry.Providers)
                        {
                            PropertyDescriptorCollection provided = provider.GetProperties(m_instance);
                            if (provided == null)
                            {
                                continue;
                            }
                            foreach (PropertyDescriptor property in provided)
                            {
                                if (names.Add(property.Name))
                                {
                                    properties.Add(property);
                                }
                            }
                        }
                    }
                }
                return new PropertyDescriptorCollection(properties.ToArray());
            }
        }
    }
}

// Stand-in for the host's ComponentModel library: the TypeManager's entry for one type.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.ComponentModel
{
    /// <summary>
    /// Keeps one type's added properties and per-instance providers in lists; adding a property
    /// replaces any of the same name and refreshes TypeDescriptor's cache for the type, and readers
    /// get array copies.
    /// </summary>
    internal sealed class ManagedTypeDescriptor : ITypeDescriptor
    {
        private readonly List<PropertyDescriptor> m_properties = new List<PropertyDescriptor>();
        private readonly List<IPropertyProvider> m_providers = new List<IPropertyProvider>();

        public ManagedTypeDescriptor(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        public void AddProperty(PropertyDescriptor property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            m_properties.RemoveAll(p => p.Name == property.Name);
            m_properties.Add(property);
            TypeDescriptor.Refresh(Type);
        }

        public void RemoveProperty(PropertyDescriptor property)
        {
            m_properties.Remove(property);
            TypeDescriptor.Refresh(Type);
        }

        public void AddPerInstancePropertyProvider(IPropertyProvider provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            m_providers.Add(provider);
        }

        public void RemovePerInstancePropertyProvider(IPropertyProvider provider)
        {
            m_providers.Remove(provider);
        }

        public bool HasPerInstancePropertyProviders
        {
            get { return m_providers.Count > 0; }
        }

        internal IEnumerable<PropertyDescriptor> Properties
        {
            get { return m_properties.ToArray(); }
        }

        internal IEnumerable<IPropertyProvider> Providers
        {
            get { return m_providers.ToArray(); }
        }
    }
}

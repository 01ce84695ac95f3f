// Stand-in for the host's ComponentModel library: what the TypeManager knows of one type beyond
// its .NET properties: properties added to every instance, and per-instance property providers.
// Both apply to the type and to every type derived from it.
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.ComponentModel
{
    public interface ITypeDescriptor
    {
        System.Type Type { get; }

        /// <summary>
        /// Adds the property to every instance of the type; a property of the same name added
        /// before is replaced.
        /// </summary>
        void AddProperty(PropertyDescriptor property);

        void RemoveProperty(PropertyDescriptor property);

        void AddPerInstancePropertyProvider(IPropertyProvider provider);

        void RemovePerInstancePropertyProvider(IPropertyProvider provider);

        /// <summary>
        /// A provider is registered on the type or on a type it derives from.
        /// </summary>
        bool HasPerInstancePropertyProviders { get; }
    }
}

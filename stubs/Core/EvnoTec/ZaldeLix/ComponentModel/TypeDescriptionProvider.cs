// Stand-in for the host's ComponentModel library: describes a wrapper type to property grids and
// other TypeDescriptor users through the type's own .NET properties.
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.ComponentModel
{
    public class TypeDescriptionProvider<T> : System.ComponentModel.TypeDescriptionProvider
    {
        /// <summary>
        /// The parent is the reflection provider of object, so T's public properties are what is
        /// described (asking for T's own provider would come back here).
        /// </summary>
        public TypeDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }
    }
}

// Stand-in for the host's ComponentModel library: a source of properties that depend on the
// instance (a block reference's attributes, ...), registered on a type with the TypeManager.
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.ComponentModel
{
    public interface IPropertyProvider
    {
        /// <summary>
        /// The instance's own properties; an empty collection when it has none.
        /// </summary>
        PropertyDescriptorCollection GetProperties(object instance);
    }
}

/*
 * A sealed named-object collection over a native observable collection, which only internal code
 * can construct.
 */
using System.Reflection;

namespace EvnoTec.ZaldeLix.Windows.Data;

[DefaultMember("Item")]
public sealed class LayerFilterCollection : NamedObjectCollection
{
	internal unsafe LayerFilterCollection(ZcDiObservableCollection* pImp)
		: base(pImp)
	{
	}
}

/*
 * An unsealed DataItemCollection over a native observable collection; LayerFilterCollection
 * derives from it.
 */
using System.Reflection;

namespace EvnoTec.ZaldeLix.Windows.Data;

[DefaultMember("Item")]
public class NamedObjectCollection : DataItemCollection
{
	internal unsafe NamedObjectCollection(ZcDiObservableCollection* pImp)
		: base(pImp)
	{
	}
}

/*
 * A sealed DbObjectCollection over a native observable collection pointer; only internal code can
 * construct it, and Item is the default member.
 */
using System.Reflection;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Windows.Data;

[DefaultMember("Item")]
public sealed class LayerRecordCollection : DbObjectCollection
{
	internal unsafe LayerRecordCollection(ZcDiObservableCollection* pImp)
		: base(pImp)
	{
	}
}

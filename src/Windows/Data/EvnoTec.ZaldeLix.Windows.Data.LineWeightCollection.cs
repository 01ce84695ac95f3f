/*
 * Specializes the enum item collection for line weights, handing the native collection pointer
 * straight to the base constructor.
 */
using System.Reflection;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.GraphicsInterface;

namespace EvnoTec.ZaldeLix.Windows.Data;

[DefaultMember("Item")]
public class LineWeightCollection : EnumItemCollection
{
	internal unsafe LineWeightCollection(ZcDiObservableEnumCollection* pImp)
		: base(pImp)
	{
	}
}

/*
 * Declares a read-only lookup that returns a T for a string key.
 */
using System.Linq;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public interface ILookup<T>
	{
		T this[string key] { get; }
	}
}

/*
 * Declares the native cf struct with a marshal copy hook that does nothing.
 */
using System.Runtime.CompilerServices;

namespace std
{
	[NativeCppClass]
	internal struct cf
	{
		[SpecialName]
		public unsafe static void MarshalCopy(cf* destination, cf* source)
		{
		}
	}
}

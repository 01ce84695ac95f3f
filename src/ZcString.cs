/*
 * Gives a 24-byte native string struct copy and destroy hooks for marshalling, each forwarding to
 * a native routine.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass]
public struct ZcString
{
	// Methods
	[SpecialName]
	public unsafe static void MarshalCopy(ZcString* destination, ZcString* source)
	{
		Module1.iku(destination, source);
	}

	[SpecialName]
	public unsafe static void MarshalDestroy(ZcString* target)
	{
		Module1.fjh(target);
	}
}

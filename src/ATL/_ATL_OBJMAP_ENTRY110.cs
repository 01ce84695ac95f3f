/*
 * Opaque 64-byte value type whose width comes from the declared Size, not from its one long field.
 */
namespace ATL
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 64)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct _ATL_OBJMAP_ENTRY110
    {
        private long _storage;
    }

}

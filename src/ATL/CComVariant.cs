/*
 * Opaque 24-byte value type whose width comes from the declared Size, not from its one 8-byte
 * field.
 */
namespace ATL
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct CComVariant
    {
        private long _storage;
    }

}

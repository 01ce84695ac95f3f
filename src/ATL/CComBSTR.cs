/*
 * Opaque 8-byte value type; its single private field keeps the contents unreadable from managed
 * code.
 */
namespace ATL
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    [System.Runtime.CompilerServices.NativeCppClass]
    internal struct CComBSTR
    {
        private long _storage;
    }

}

/// <summary>
/// Opaque 8-byte struct whose declared Size pads its single 4-byte int field to 8 bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct tagPOINT
{
    private int _storage;
}

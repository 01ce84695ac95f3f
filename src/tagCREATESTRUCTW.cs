/// <summary>
/// Opaque 80-byte native struct whose width comes from the declared Size rather than its single
/// field.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 80)]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct tagCREATESTRUCTW
{
    private long _storage;
}

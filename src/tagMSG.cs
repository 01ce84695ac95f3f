/// <summary>
/// Opaque 48-byte block, declared public so the message delegates can take tagMSG pointers.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 48)]
[System.Runtime.CompilerServices.NativeCppClass]
public struct tagMSG
{
    private long _storage;
}

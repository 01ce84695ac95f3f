// Stand-in for the tool-catalog engine's (ZcTc) native enum of access rights; the layer casts its
// AccessRight to it by value.
namespace ZcTc
{
    public enum AccessRight
    {
        kAccessRead = 0x1,
        kAccessReadWrite = 0x2,
        kAccessReadOnlyFile = 0x4
    }
}

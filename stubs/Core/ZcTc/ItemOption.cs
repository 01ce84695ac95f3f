// Stand-in for the tool-catalog engine's (ZcTc) native enum of catalog item option bits; the layer
// casts its ItemOptionFlags to it by value.
namespace ZcTc
{
    public enum ItemOption
    {
        kNone = 0x0,
        kSupportsAutoImage = 0x1,
        kSupportsUserImage = 0x2,
        kMenuUpdateImage = 0x4,
        kMenuSetImage = 0x8,
        kMenuRemoveImage = 0x10
    }
}

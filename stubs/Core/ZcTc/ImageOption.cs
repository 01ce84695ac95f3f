// Stand-in for the tool-catalog engine's (ZcTc) native enum of image list option bits; the layer
// casts its ImageOptionFlags to it by value.
namespace ZcTc
{
    public enum ImageOption
    {
        kNone = 0x0,
        kRenderBitmapOpaque = 0x1,
        kUserOverride = 0x2
    }
}

// Stand-in for the tool-catalog engine's (ZcTc) native enum of image formats; the layer casts its
// ImageType to it by value.
namespace ZcTc
{
    public enum ImageType
    {
        kImageTypeUninitialized = -1,
        kImageTypeBitmap = 1,
        kImageTypeMetaFile = 2,
        kImageTypeIcon = 3,
        kImageTypeEnhancedMetaFile = 4,
        kImageTypeJpeg = 5,
        kImageTypePng = 6,
        kImageTypeGif = 7,
        kImageTypeTiff = 8
    }
}

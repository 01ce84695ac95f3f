// Stand-in for the tool-catalog engine's (ZcTc) native enum of catalog item types; the layer casts
// its CatalogItemType to it by value.
namespace ZcTc
{
    public enum CatalogItemType
    {
        kItemUnknown = 0x0,
        kItemTool = 0x1,
        kItemPackage = 0x2,
        kItemPalette = 0x4,
        kItemCategory = 0x8,
        kItemCatalog = 0x10,
        kItemStockTool = 0x20
    }
}

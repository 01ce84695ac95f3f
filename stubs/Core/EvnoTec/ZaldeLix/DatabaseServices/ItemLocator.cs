// Stand-in for the host's drawing database: the position of an item in an associative array.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public struct ItemLocator
    {
        public ItemLocator(int itemIndex, int rowIndex, int levelIndex)
        {
            ItemIndex = itemIndex;
            RowIndex = rowIndex;
            LevelIndex = levelIndex;
        }

        public int ItemIndex { get; }
        public int RowIndex { get; }
        public int LevelIndex { get; }
    }
}

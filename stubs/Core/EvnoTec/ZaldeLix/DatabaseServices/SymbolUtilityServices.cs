// Stand-in for the host's drawing database: helpers for the names of symbol table records.
using System;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public static class SymbolUtilityServices
    {
        public static string BlockModelSpaceName
        {
            get { return BlockTableRecord.ModelSpace; }
        }

        public static string BlockPaperSpaceName
        {
            get { return BlockTableRecord.PaperSpace; }
        }

        public static bool IsBlockModelSpaceName(string name)
        {
            return string.Equals(name, BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// "*Paper_Space" and the other paper spaces ("*Paper_Space0", ...).
        /// </summary>
        public static bool IsBlockPaperSpaceName(string name)
        {
            return name != null && name.StartsWith(BlockTableRecord.PaperSpace, StringComparison.OrdinalIgnoreCase);
        }

        public static ObjectId GetBlockModelSpaceId(Database db)
        {
            return db.BlockTable[BlockTableRecord.ModelSpace];
        }

        public static ObjectId GetBlockPaperSpaceId(Database db)
        {
            return db.BlockTable[BlockTableRecord.PaperSpace];
        }
    }
}

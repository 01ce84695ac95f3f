/*
 * Issues increasing menu IDs from a static counter shared by every instance.
 */
using System.Windows;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.Windows
{
    internal class PaletteSetMenuIdGenerator : Menu
    {
        private static uint mMenuID = 37330;

        public PaletteSetMenuIdGenerator()
        {
        }

        override internal uint IssueMenuId()
        {
            // Incremented before it is returned, so after a reset the first ID is 37331.
            ++mMenuID;
            return mMenuID;
        }
        public static void ResetId()
        {
            mMenuID = 37330;
        }
    };


}

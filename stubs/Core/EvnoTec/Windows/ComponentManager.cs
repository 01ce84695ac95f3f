// Stand-in for the outside ribbon library's component manager (EvnoTec.Windows): the ribbon's own
// keyboard handling, which shows its key tips on Alt.
using System;

namespace EvnoTec.Windows
{
    public static class ComponentManager
    {
        private const uint WM_KEYDOWN = 0x100;
        private const uint WM_SYSKEYDOWN = 0x104;
        private const int VK_ESCAPE = 0x1B;
        private const int VK_MENU = 0x12;

        /// <summary>
        /// Whether the ribbon shows its key tips: Alt shows or hides them, Escape hides them.
        /// </summary>
        public static bool KeyTipsVisible { get; private set; }

        /// <summary>
        /// Offers a key message to the ribbon; true when the ribbon took it.
        /// </summary>
        public static bool ProcessKey(uint msg, IntPtr wParam, IntPtr lParam, IntPtr hwnd)
        {
            if (msg == WM_SYSKEYDOWN && (int)wParam == VK_MENU)
            {
                KeyTipsVisible = !KeyTipsVisible;
                return true;
            }
            if (msg == WM_KEYDOWN && (int)wParam == VK_ESCAPE && KeyTipsVisible)
            {
                KeyTipsVisible = false;
                return true;
            }
            return false;
        }
    }
}

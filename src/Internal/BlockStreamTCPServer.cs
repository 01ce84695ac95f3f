/*
 * Defines two event argument types, one carrying a block library path and one carrying a palette
 * name. Each stores the string passed to its constructor and exposes it through a read-only
 * property.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using System.Net.Sockets;

using System.Windows.Forms;
using Microsoft.Win32;

namespace EvnoTec.ZaldeLix.Internal
{
    public sealed class BlockLibraryPathChangedEventArgs : EventArgs
    {
        string mBlockLibraryPath;
        /// <summary>
        /// The path is stored exactly as passed, so a null or empty string comes back unchanged
        /// from the property.
        /// </summary>
        public BlockLibraryPathChangedEventArgs(string strPath)
        {
            mBlockLibraryPath = strPath;
        }

        public string BlockLibraryPath
        {
            get { return mBlockLibraryPath; }
        }
    }

    public sealed class BlockPaletteNeedUpdateEventArgs : EventArgs
    {
        string mPaletteName;
        public BlockPaletteNeedUpdateEventArgs(string palette)
        {
            mPaletteName = palette;
        }

        public string PaletteName
        {
            get { return mPaletteName; }
        }
    }
}

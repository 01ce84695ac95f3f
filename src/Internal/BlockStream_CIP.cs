/*
 * Holds the request data for a block thumbnail and fixed key strings for block stream results. A
 * new mgBlockPreviewInfo starts at 64 by 64 with a background whose red, green and blue parts are
 * all 0, both flags off, no display item and the current time recorded, while the file and block
 * names stay null. BlockStreamLocalServer keeps a static shared list of display-item requests and
 * returns constant result names.
 */
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix;
using EvnoTec.ZaldeLix.PlottingServices;
using Microsoft.Win32;
using System.IO.Compression;
using System.Windows.Forms;
namespace EvnoTec.ZaldeLix.Internal
{
    public class BlockStreamCIPLog
    {
    }

    //class to send request, contains information of the thumbnail
    //like the display item, size and if it is just for tooltip
    public class mgBlockPreviewInfo
    {
        public mgBlockPreviewInfo() {
            width = 64;
            height = 64;
            bkColorRed = 0;
            bkColorGreen = 0;
            bkColorBlue = 0;
            bUseBlackForWhite = false;
            bForTooltip = false;
            displayItem = null;
            DateTime createTime = DateTime.Now;
            m_createTime = createTime;
            // Keeps this instance reachable until this point in the constructor and does not
            // change any field.
            GC.KeepAlive(this);
        }

        public string fileName;
        public string blockName;
        public int width;
        public int height;
        public int bkColorRed;
        public int bkColorGreen;
        public int bkColorBlue;
        public bool bUseBlackForWhite;
        public bool bForTooltip;

        public BlockDisplayItem displayItem;
        private DateTime m_createTime;

    }

    public class BlockStreamLocalServer
    {
        /// <summary>
        /// Each tuple pairs a display item with two flags, and the readonly modifier fixes only the
        /// list reference, so its contents can still change.
        /// </summary>
        static readonly List<Tuple<BlockDisplayItem, bool, bool>> mRequestDisplayItemList = new List<Tuple<BlockDisplayItem, bool, bool>>();
        public static string getBlockNameListResultJsonUrlName()
        {
            return "BlockNameListJsonUrlResult";

        }

        public static string getBlockNameListResultReadyStr()
        {
            return "BlockNameListJsonStrResult";

        }

        public static string getBlockPreviewpartialResultName()
        {
            return "BlockPreviewPartialJsonStrResult";
        }
    }
}

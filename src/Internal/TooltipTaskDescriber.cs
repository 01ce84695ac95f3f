/*
 * Concrete task description for tooltip images. A finished image goes to the display item's
 * tooltip image source, and the requested size and generation state are read and written on the
 * item's tooltip members, leaving its thumbnail members untouched.
 */
using System.Windows.Media;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Internal
{
    public class TooltipTaskDescriber : TaskDescriber
    {
        public TooltipTaskDescriber(BlockDisplayItem displayItem)
            :
                    base(displayItem)
        {
        }

        public override void onTaskCompleted(ImageSource imageSource)
        {
            mDisplayItem.setToolTipImageSource(imageSource);
        }
        public override bool UseLocalServer
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return mUseLocalServer;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                mUseLocalServer = value;
            }
        }

        public override int ThumbnailSize
        {
            get
            {
                return mDisplayItem.ToolTipImageSize;
            }
        }

        /// <summary>
        /// Reads and writes pass straight through to the display item, so no copy of the state is
        /// kept here.
        /// </summary>
        public override ThumbnailGenerateState ThumbnailState
        {
            get
            {
                return mDisplayItem.ToolTipImageState;
            }
            set
            {
                mDisplayItem.ToolTipImageState = value;
            }
        }
    }
}

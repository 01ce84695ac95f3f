/*
 * Concrete task description for thumbnails, mirroring the tooltip version but bound to the
 * thumbnail members. It keeps no state of its own except the inherited local-server flag.
 */
using System.Windows.Media;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Completion, size and state all use the display item's thumbnail image members.
    /// </summary>
    public class ThumbnailTaskDescriber : TaskDescriber
    {
        public ThumbnailTaskDescriber(BlockDisplayItem displayItem) : 
            base(displayItem)
        {
        }

        public override void onTaskCompleted(ImageSource imageSource)
        {
            // The finished image is handed to the display item's thumbnail image source.
            mDisplayItem.setThumbnailImageSource(imageSource);
        }
        /// <summary>
        /// The flag is a plain field, so setting it affects only this describer and never the
        /// display item.
        /// </summary>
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
                return mDisplayItem.ThumbnailImageSize;
            }
        }

        /// <summary>
        /// State is not cached here, so a change made through the display item is seen at once by
        /// the task, and the reverse also holds.
        /// </summary>
        public override ThumbnailGenerateState ThumbnailState
        {
            get
            {
                return mDisplayItem.ThumbnailImageState;
            }
            set
            {
                mDisplayItem.ThumbnailImageState = value;
            }
        }
    }
}

/*
 * Abstract base for one image-generation task. Subclasses decide where the finished image goes,
 * what size to request and where the generation state lives, while the base keeps the display item
 * and a local-server flag that starts false.
 */
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace EvnoTec.ZaldeLix.Internal
{
    public abstract class TaskDescriber
    {
        public abstract void onTaskCompleted(ImageSource imageSource);
        public abstract int ThumbnailSize { get; }
        public abstract ThumbnailGenerateState ThumbnailState { get; set; }
        public abstract bool UseLocalServer { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        public BlockDisplayItem DisplayItem
        {
            get
            {
                return  mDisplayItem;
            }
        }
        public TaskDescriber(BlockDisplayItem displayItem)
        {
            mDisplayItem = displayItem;
            mUseLocalServer = false;
        }

        protected BlockDisplayItem mDisplayItem;
        protected bool mUseLocalServer;
    }
}

using System.Windows.Media;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// One item the block library shows: a thumbnail and a tooltip image, each generated on
    /// request at its own size, with the state of its generation.
    /// </summary>
    public class BlockDisplayItem
    {
        private ImageSource mThumbnailImageSource;
        private ImageSource mToolTipImageSource;

        public ImageSource ThumbnailImageSource
        {
            get { return mThumbnailImageSource; }
        }

        public ImageSource ToolTipImageSource
        {
            get { return mToolTipImageSource; }
        }

        public int ThumbnailImageSize { get; set; }

        public int ToolTipImageSize { get; set; }

        public ThumbnailGenerateState ThumbnailImageState { get; set; }

        public ThumbnailGenerateState ToolTipImageState { get; set; }

        /// <summary>
        /// A generated thumbnail replaces the one shown, and its generation is done.
        /// </summary>
        public void setThumbnailImageSource(ImageSource imageSource)
        {
            mThumbnailImageSource = imageSource;
            ThumbnailImageState = ThumbnailGenerateState.kGenerated;
        }

        public void setToolTipImageSource(ImageSource imageSource)
        {
            mToolTipImageSource = imageSource;
            ToolTipImageState = ThumbnailGenerateState.kGenerated;
        }
    }
}

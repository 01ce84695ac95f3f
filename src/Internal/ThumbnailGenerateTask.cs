namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// One queued request to generate an image, described by its task describer.
    /// </summary>
    public class ThumbnailGenerateTask
    {
        private readonly TaskDescriber mDescriber;

        public ThumbnailGenerateTask(TaskDescriber describer)
        {
            mDescriber = describer;
        }

        public TaskDescriber Describer
        {
            get { return mDescriber; }
        }
    }
}

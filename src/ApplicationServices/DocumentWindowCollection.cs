namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// The application's document windows, in a file of its own because it comes into the build
    /// with DocumentWindow.
    /// </summary>
    public sealed partial class Application
    {
        private static MultiDocWindowCollection m_docWindowCollection;

        /// <summary>
        /// The document windows of the CAD's frame: one for each open drawing, and those plug-ins
        /// add.
        /// </summary>
        public static MultiDocWindowCollection DocumentWindowCollection
        {
            get
            {
                if (m_docWindowCollection == null)
                {
                    m_docWindowCollection = new MultiDocWindowCollection();
                }
                return m_docWindowCollection;
            }
        }
    }
}

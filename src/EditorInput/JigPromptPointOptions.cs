using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Point prompt options. The default value is stored as a Point3d through DefaultValueWorker.
    /// </summary>
    public sealed class JigPromptPointOptions : JigPromptGeometryOptions
    {
        #region signatures
        public JigPromptPointOptions(string messageAndKeywords,
            string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
            CommonInit();
        }

        public JigPromptPointOptions(string message)
            : base(message)
        {
            CommonInit();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JigPromptPointOptions"/> class.
        /// </summary>
        public JigPromptPointOptions()
            : base("")
        {
            CommonInit();
        }
        #endregion

        #region public member features
        /// <summary>
        /// Sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public Point3d DefaultValue
        {
            // This property is write-only. The stored Point3d is boxed in DefaultValueWorker.
            set
            {
                DefaultValueWorker = value;
            }
        }
        #endregion
    }
}

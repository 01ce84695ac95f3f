using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Angle prompt options. The default value is stored as a double through DefaultValueWorker.
    /// </summary>
    public sealed class JigPromptAngleOptions : JigPromptGeometryOptions
    {
        #region signatures
        public JigPromptAngleOptions(string messageAndKeywords,
            string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
        }

        public JigPromptAngleOptions(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JigPromptAngleOptions"/> class.
        /// </summary>
        public JigPromptAngleOptions()
            : base("")
        {
        }
        #endregion

        #region public member features
        /// <summary>
        /// Sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public double DefaultValue
        {
            // This property is write-only. The value is read back through the base class's
            // DefaultValueWorker.
            set
            {
                DefaultValueWorker = value;
            }
        }
        #endregion
    }
}

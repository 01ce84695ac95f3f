/*
 * Prompt options for a jig distance acquisition. Each constructor forwards to
 * JigPromptGeometryOptions and then calls CommonInit, which resets the cursor to Crosshair and the
 * user input controls to 0.
 */
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class JigPromptDistanceOptions : JigPromptGeometryOptions
    {
        #region signatures
        public JigPromptDistanceOptions(string messageAndKeywords,
            string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
            CommonInit();
        }

        public JigPromptDistanceOptions(string message)
            : base(message)
        {
            CommonInit();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JigPromptDistanceOptions"/> class.
        /// </summary>
        public JigPromptDistanceOptions()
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
        public double DefaultValue
        {
            set
            {
                // Stored in DefaultValueWorker, which JigPromptOptions.CalculateResult returns as
                // the OK value when the drag ends with kNull and UseDefaultValue is true.
                DefaultValueWorker = value;
            }
        }
        #endregion
    }
}

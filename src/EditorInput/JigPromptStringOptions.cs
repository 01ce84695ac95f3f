/*
 * Jig prompt options for acquiring a string, with no base point. Unlike the geometric options, its
 * DefaultValue can also be read back.
 */
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class JigPromptStringOptions : JigPromptOptions
    {
        #region signatures
        public JigPromptStringOptions(string messageAndKeywords,
            string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
            CommonInit();
        }

        public JigPromptStringOptions(string message)
            : base(message)
        {
            CommonInit();
        }

        public JigPromptStringOptions()
            : base("")
        {
            // Each constructor ends in CommonInit, which resets the cursor and the input controls.
            CommonInit();
        }
        #endregion

        #region public member features
        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public string DefaultValue
        {
            get
            {
                // The cast throws InvalidCastException if DefaultValueWorker holds a non-string
                // value; a null stays null.
                return (string)DefaultValueWorker;
            }
            set
            {
                DefaultValueWorker = value;
            }
        }

        #endregion
    }
}

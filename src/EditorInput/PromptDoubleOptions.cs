/*
 * Prompts for a real number through zcedGetReal, after zcedInitGet registers the flags and keyword
 * list. The answer goes into a PromptDoubleResult marked OK, and Complete receives it together
 * with the native status. DefaultValue is a typed view of the boxed DefaultValueWorker from the
 * numeric base, and reads 0.0 while that is null.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for a real-number prompt.
    /// </summary>
    public sealed class PromptDoubleOptions : PromptNumericalOptions
    {
        #region signatures
        public PromptDoubleOptions(string message)
            : base(message)
        {
        }

        public PromptDoubleOptions(string messageAndKeywords, string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
        }
        #endregion

        #region public member features
        /// <summary>
        /// Returned for an empty answer when UseDefaultValue is true; 0 until set.
        /// </summary>
        public double DefaultValue
        {
            // The cast unboxes, so the stored object must be a boxed double, which is what this
            // setter writes.
            get { return DefaultValueWorker == null ? 0.0 : (double)DefaultValueWorker; }
            set { DefaultValueWorker = value; }
        }
        #endregion

        #region members exposed to internal
        internal override PromptResult DoIt()
        {
            Module1.zcedInitGet(GetInitGetFlags(), Keywords.ToNativeList());
            double value;
            int status = Module1.zcedGetReal(GetDisplayMessage(), out value);
            return Complete(status, new PromptDoubleResult(PromptStatus.OK, value));
        }
        #endregion
    }
}

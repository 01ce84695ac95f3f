/*
 * Prompts for an integer through zcedGetInt, after zcedInitGet registers the flags and keyword
 * list. The answer goes into a PromptIntegerResult marked OK, and Complete receives it together
 * with the native status. DefaultValue is a typed view of the boxed DefaultValueWorker from the
 * numeric base, and reads 0 while that is null.
 */
namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for an integer prompt.
    /// </summary>
    public sealed class PromptIntegerOptions : PromptNumericalOptions
    {
        #region signatures
        public PromptIntegerOptions(string message)
            : base(message)
        {
        }

        public PromptIntegerOptions(string messageAndKeywords, string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
        }
        #endregion

        #region public member features
        /// <summary>
        /// Returned for an empty answer when UseDefaultValue is true; 0 until set.
        /// </summary>
        public int DefaultValue
        {
            // The cast unboxes, so the stored object must be a boxed int, which is what this
            // setter writes.
            get { return DefaultValueWorker == null ? 0 : (int)DefaultValueWorker; }
            set { DefaultValueWorker = value; }
        }
        #endregion

        #region members exposed to internal
        internal override PromptResult DoIt()
        {
            Module1.zcedInitGet(GetInitGetFlags(), Keywords.ToNativeList());
            int value;
            int status = Module1.zcedGetInt(GetDisplayMessage(), out value);
            return Complete(status, new PromptIntegerResult(PromptStatus.OK, value));
        }
        #endregion
    }
}

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for a text prompt. Without AllowSpaces a blank ends the answer, as it does on the
    /// command line.
    /// </summary>
    public sealed class PromptStringOptions : PromptOptions
    {
        #region private member variables
        private bool mbAllowSpaces;
        #endregion

        #region signatures
        public PromptStringOptions(string message)
            : base(message)
        {
        }

        public PromptStringOptions(string messageAndKeywords, string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
        }
        #endregion

        #region public member features
        public bool AllowSpaces
        {
            get { return mbAllowSpaces; }
            set { mbAllowSpaces = value; }
        }

        /// <summary>
        /// Returned for an empty answer when UseDefaultValue is true.
        /// </summary>
        public string DefaultValue
        {
            get { return (string)DefaultValueWorker; }
            set { DefaultValueWorker = value; }
        }
        #endregion

        #region members exposed to internal
        /// <summary>
        /// The whole answer is text, keywords included. An empty answer is a valid string; it
        /// becomes the default value when one is used.
        /// </summary>
        internal override PromptResult DoIt()
        {
            string value;
            int status = Module1.zcedGetString(mbAllowSpaces, GetDisplayMessage(), out value);
            if (status == (int)PromptStatus.OK && string.IsNullOrEmpty(value) && UseDefaultValue && DefaultValueWorker != null)
                return new PromptResult(PromptStatus.OK, (string)DefaultValueWorker);
            return Complete(status, new PromptResult(PromptStatus.OK, value));
        }
        #endregion
    }
}

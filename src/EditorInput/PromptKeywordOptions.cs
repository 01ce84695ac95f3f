namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for a prompt whose only answers are its keywords. The answer is the keyword's global
    /// name with status OK.
    /// </summary>
    public sealed class PromptKeywordOptions : PromptOptions
    {
        #region private member variables
        private bool mbAllowNone;
        private bool mbAllowArbitraryInput;
        #endregion

        #region signatures
        public PromptKeywordOptions(string message)
            : base(message)
        {
        }

        public PromptKeywordOptions(string messageAndKeywords, string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
        }
        #endregion

        #region public member features
        public bool AllowNone
        {
            get { return mbAllowNone; }
            set { mbAllowNone = value; }
        }

        /// <summary>
        /// When true, text that is no keyword is returned as it was typed.
        /// </summary>
        public bool AllowArbitraryInput
        {
            get { return mbAllowArbitraryInput; }
            set { mbAllowArbitraryInput = value; }
        }
        #endregion

        #region members exposed to internal
        /// <summary>
        /// An empty answer gives the default keyword with status OK when there is one.
        /// </summary>
        internal override PromptResult DoIt()
        {
            int flags = GetNoNullFlag(mbAllowNone);
            if (mbAllowArbitraryInput)
                flags |= InitGetArbitraryInput;
            Module1.zcedInitGet(flags, Keywords.ToNativeList());
            string value;
            int status = Module1.zcedGetKword(GetDisplayMessage(), out value);
            if (status == (int)PromptStatus.None && HasDefaultKeyword)
                return new PromptResult(PromptStatus.OK, Keywords.Default);
            return Complete(status, new PromptResult(PromptStatus.OK, value));
        }
        #endregion
    }
}

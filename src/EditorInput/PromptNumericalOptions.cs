namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options shared by the number prompts (real, integer, distance, angle): which answers the
    /// host refuses before the prompt returns.
    /// </summary>
    public abstract class PromptNumericalOptions : PromptOptions
    {
        #region private member variables
        private bool mbAllowNone;
        private bool mbAllowZero;
        private bool mbAllowNegative;
        private bool mbAllowArbitraryInput;
        #endregion

        #region signatures
        /// <summary>
        /// Zero and negative numbers are accepted; an empty answer is not.
        /// </summary>
        protected internal PromptNumericalOptions(string message)
            : base(message)
        {
            mbAllowZero = true;
            mbAllowNegative = true;
        }

        protected internal PromptNumericalOptions(string messageAndKeywords, string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
            mbAllowZero = true;
            mbAllowNegative = true;
        }
        #endregion

        #region public member features
        public bool AllowNone
        {
            get { return mbAllowNone; }
            set { mbAllowNone = value; }
        }

        public bool AllowZero
        {
            get { return mbAllowZero; }
            set { mbAllowZero = value; }
        }

        public bool AllowNegative
        {
            get { return mbAllowNegative; }
            set { mbAllowNegative = value; }
        }

        /// <summary>
        /// When true, text that is neither a number nor a keyword is returned as a keyword answer.
        /// </summary>
        public bool AllowArbitraryInput
        {
            get { return mbAllowArbitraryInput; }
            set { mbAllowArbitraryInput = value; }
        }
        #endregion

        #region members exposed to internal
        internal int GetInitGetFlags()
        {
            int flags = GetNoNullFlag(mbAllowNone);
            if (!mbAllowZero)
                flags |= InitGetNoZero;
            if (!mbAllowNegative)
                flags |= InitGetNoNegative;
            if (mbAllowArbitraryInput)
                flags |= InitGetArbitraryInput;
            return flags;
        }
        #endregion
    }
}

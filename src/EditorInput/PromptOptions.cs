using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Base of every prompt's options: the message, the keywords the user may type instead of a
    /// value, and an optional default value used when the user just presses Enter.
    /// </summary>
    public abstract class PromptOptions
    {
        #region private member variables
        private string mMessage;
        private KeywordCollection mKeywords;
        private bool mbAppendKeywordsToMessage;
        private object mDefaultValue;
        private bool mbUseDefaultValue;
        #endregion

        #region signatures
        /// <summary>
        /// Keywords added later are appended to this message when it is shown.
        /// </summary>
        protected internal PromptOptions(string message)
        {
            mMessage = message;
            mKeywords = new KeywordCollection();
            mbAppendKeywordsToMessage = true;
        }

        /// <summary>
        /// The message already shows its keywords in brackets, for example "Pick [Undo/Exit]";
        /// globalKeywords gives their global names in the same order.
        /// </summary>
        protected internal PromptOptions(string messageAndKeywords, string globalKeywords)
        {
            mKeywords = new KeywordCollection();
            SetMessageAndKeywords(messageAndKeywords, globalKeywords);
        }
        #endregion

        #region public member features
        /// <summary>
        /// Replaces the message and all keywords. The message is shown as it is, so keywords are no
        /// longer appended to it.
        /// </summary>
        public void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
        {
            PromptParser oParser = new PromptParser();
            oParser.Parse(messageAndKeywords, globalKeywords);

            mMessage = messageAndKeywords;
            mKeywords = oParser.Keywords;
            mbAppendKeywordsToMessage = false;
        }

        public string Message
        {
            get { return mMessage; }
            set { mMessage = value; }
        }

        public KeywordCollection Keywords
        {
            get { return mKeywords; }
        }

        /// <summary>
        /// When true, the visible keywords are shown in brackets after the message.
        /// </summary>
        public bool AppendKeywordsToMessage
        {
            get { return mbAppendKeywordsToMessage; }
            set { mbAppendKeywordsToMessage = value; }
        }

        /// <summary>
        /// When true, an empty answer returns the default value with status OK.
        /// </summary>
        public bool UseDefaultValue
        {
            get { return mbUseDefaultValue; }
            set { mbUseDefaultValue = value; }
        }
        #endregion

        #region members exposed to internal
        /// <summary>
        /// Flags for the host's zcedInitGet, which governs the next prompt: what it refuses and how
        /// it shows the rubber band.
        /// </summary>
        internal const int InitGetNoNull = 1;
        internal const int InitGetNoZero = 2;
        internal const int InitGetNoNegative = 4;
        internal const int InitGetNoLimits = 8;
        internal const int InitGetDashedLine = 32;
        internal const int InitGetOnly2d = 64;
        internal const int InitGetArbitraryInput = 128;

        /// <summary>
        /// The default value, boxed; each subclass exposes it with its own type.
        /// </summary>
        protected internal object DefaultValueWorker
        {
            get { return mDefaultValue; }
            set { mDefaultValue = value; }
        }

        protected internal bool HasDefaultKeyword
        {
            get { return !string.IsNullOrEmpty(mKeywords.Default); }
        }

        /// <summary>
        /// Removes trailing blanks and colons, so that "Pick a point: " becomes "Pick a point".
        /// </summary>
        internal static string TrimTrailingCharacters(string message)
        {
            if (message == null)
                return null;
            return message.TrimEnd(' ', '\t', ':');
        }

        /// <summary>
        /// The text shown on the command line. With AppendKeywordsToMessage the visible keywords go
        /// in brackets, and the default keyword in angle brackets, before the message's trailing
        /// colon and blanks: "Pick: " becomes "Pick [Undo/Exit] &lt;Exit&gt;: ".
        /// </summary>
        internal string GetDisplayMessage()
        {
            string message = mMessage ?? "";
            string display = mKeywords.GetDisplayString();
            if (!mbAppendKeywordsToMessage || display.Length == 0)
                return message;
            string trimmed = TrimTrailingCharacters(message);
            Keyword defaultKeyword = mKeywords.GetDefaultKeyword();
            if (defaultKeyword != null)
                display = display + "] <" + defaultKeyword.DisplayName + ">";
            else
                display = display + "]";
            return trimmed + " [" + display + message.Substring(trimmed.Length);
        }

        /// <summary>
        /// Replaces the keywords with those of a native keyword list (see KeywordCollection).
        /// </summary>
        internal void SetNativeKeywords(string nativeKeywordList)
        {
            mKeywords = new KeywordCollection(nativeKeywordList);
        }

        /// <summary>
        /// Runs the prompt on the host's command line. Only the editor's own options can be
        /// prompted; jig options are acquired through JigPrompts while dragging.
        /// </summary>
        internal virtual PromptResult DoIt()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// After a prompt returned the keyword status, this reads the global name of the keyword
        /// the user typed.
        /// </summary>
        internal static string GetKeywordInput()
        {
            string keyword;
            Module1.zcedGetInput(out keyword);
            return keyword;
        }

        /// <summary>
        /// An empty answer is accepted by the host when the caller allows it or when it stands for
        /// the default value or the default keyword.
        /// </summary>
        internal int GetNoNullFlag(bool allowNone)
        {
            if (allowNone || (mbUseDefaultValue && mDefaultValue != null) || HasDefaultKeyword)
                return 0;
            return InitGetNoNull;
        }

        /// <summary>
        /// Gives the result the host's status. A keyword answer reads the keyword; an empty answer
        /// becomes the default value with status OK, else the default keyword, else None.
        /// </summary>
        internal PromptResult Complete(int status, PromptResult result)
        {
            switch ((PromptStatus)status)
            {
                case PromptStatus.Keyword:
                    result.SetStatus(PromptStatus.Keyword);
                    result.SetStringResult(GetKeywordInput());
                    break;
                case PromptStatus.None:
                    if (mbUseDefaultValue && mDefaultValue != null)
                    {
                        result.SetStatus(PromptStatus.OK);
                        result.SetValue(mDefaultValue);
                    }
                    else if (HasDefaultKeyword)
                    {
                        result.SetStatus(PromptStatus.Keyword);
                        result.SetStringResult(mKeywords.Default);
                    }
                    else
                        result.SetStatus(PromptStatus.None);
                    break;
                default:
                    result.SetStatus((PromptStatus)status);
                    break;
            }
            return result;
        }
        #endregion
    }
}

using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// The answer to a prompt: its status, and the text typed for string prompts or the global name
    /// of the keyword when the status is Keyword.
    /// </summary>
    public class PromptResult
    {
        #region private member variables
        private PromptStatus mStatus;
        private string mStringResult;
        #endregion

        #region signatures
        /// <summary>
        /// Starts as an error with no text until the status is set.
        /// </summary>
        internal PromptResult()
        {
            mStatus = PromptStatus.Error;
            mStringResult = null;
        }

        internal PromptResult(PromptStatus status, string stringResult)
        {
            mStatus = status;
            mStringResult = stringResult;
        }
        #endregion

        #region public member features
        public PromptStatus Status
        {
            get { return mStatus; }
        }

        public string StringResult
        {
            get { return mStringResult; }
        }

        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Writes "(status,text)"; subclasses write their value in place of the text unless the
        /// status is Keyword.
        /// </summary>
        public virtual string ToString(IFormatProvider provider)
        {
            return String.Format(provider, "({0},{1})", mStatus, mStringResult);
        }
        #endregion

        #region members exposed to internal
        internal void SetStatus(PromptStatus status)
        {
            mStatus = status;
        }

        internal void SetStringResult(string stringResult)
        {
            mStringResult = stringResult;
        }

        /// <summary>
        /// Stores a default value; for a plain result the value is the text.
        /// </summary>
        internal virtual void SetValue(object value)
        {
            mStringResult = (string)value;
        }
        #endregion
    }
}

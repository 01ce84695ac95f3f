/*
 * Carries the outcome of an integer prompt: a status, the integer read, and, for keyword answers,
 * the keyword text held by the base. The value is set by the constructor or later by SetValue,
 * which takes a boxed object from shared code. ToString prints the status and value unless the
 * answer was a keyword.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// The answer to an integer prompt.
    /// </summary>
    public sealed class PromptIntegerResult : PromptResult
    {
        #region private member variables
        private int mValue;
        #endregion

        #region signatures
        internal PromptIntegerResult()
        {
        }

        internal PromptIntegerResult(PromptStatus status, int value)
            : base(status, null)
        {
            mValue = value;
        }

        /// <summary>
        /// A keyword answer: the value stays at its default and StringResult is the keyword.
        /// </summary>
        internal PromptIntegerResult(PromptStatus status, string keyword)
            : base(status, keyword)
        {
        }
        #endregion

        #region public member features
        public int Value
        {
            get { return mValue; }
        }

        public override string ToString(IFormatProvider provider)
        {
            if (Status == PromptStatus.Keyword)
                return base.ToString(provider);
            // For example, status OK with value 5 formats as "(OK,5)".
            return String.Format(provider, "({0},{1})", Status, mValue);
        }
        #endregion

        #region members exposed to internal
        internal override void SetValue(object value)
        {
            // The object must be a boxed int, or the unboxing cast throws.
            mValue = (int)value;
        }
        #endregion
    }
}

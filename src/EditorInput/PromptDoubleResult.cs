using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// The answer to a real-number, distance or angle prompt; angles are in radians.
    /// </summary>
    public sealed class PromptDoubleResult : PromptResult
    {
        #region private member variables
        private double mValue;
        #endregion

        #region signatures
        internal PromptDoubleResult()
        {
        }

        internal PromptDoubleResult(PromptStatus status, double value)
            : base(status, null)
        {
            mValue = value;
        }

        /// <summary>
        /// A keyword answer: the value stays at its default and StringResult is the keyword.
        /// </summary>
        internal PromptDoubleResult(PromptStatus status, string keyword)
            : base(status, keyword)
        {
        }
        #endregion

        #region public member features
        public double Value
        {
            get { return mValue; }
        }

        public override string ToString(IFormatProvider provider)
        {
            if (Status == PromptStatus.Keyword)
                return base.ToString(provider);
            return String.Format(provider, "({0},{1})", Status, mValue);
        }
        #endregion

        #region members exposed to internal
        internal override void SetValue(object value)
        {
            mValue = (double)value;
        }
        #endregion
    }
}

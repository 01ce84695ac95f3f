using System;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// The answer to a point or corner prompt; Value is the point the user gave.
    /// </summary>
    public sealed class PromptPointResult : PromptResult
    {
        #region private member variables
        private Point3d mValue;
        #endregion

        #region signatures
        internal PromptPointResult()
        {
        }

        internal PromptPointResult(PromptStatus status, Point3d value)
            : base(status, null)
        {
            mValue = value;
        }

        /// <summary>
        /// A keyword answer: the value stays at its default and StringResult is the keyword.
        /// </summary>
        internal PromptPointResult(PromptStatus status, string keyword)
            : base(status, keyword)
        {
        }
        #endregion

        #region public member features
        public Point3d Value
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
            mValue = (Point3d)value;
        }
        #endregion
    }
}

using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for an angle prompt: the user types an angle in degrees, or gives a point; the
    /// direction from the base point (or to a second point the host asks for) is the answer. The
    /// result is in radians.
    /// </summary>
    public sealed class PromptAngleOptions : PromptNumericalOptions
    {
        #region private member variables
        private Point3d mBasePoint;
        private bool mbUseBasePoint;
        private bool mbUseDashedLine;
        #endregion

        #region signatures
        public PromptAngleOptions(string message)
            : base(message)
        {
        }

        public PromptAngleOptions(string messageAndKeywords, string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
        }
        #endregion

        #region public member features
        public Point3d BasePoint
        {
            get { return mBasePoint; }
            set { mBasePoint = value; }
        }

        public bool UseBasePoint
        {
            get { return mbUseBasePoint; }
            set { mbUseBasePoint = value; }
        }

        public bool UseDashedLine
        {
            get { return mbUseDashedLine; }
            set { mbUseDashedLine = value; }
        }

        /// <summary>
        /// Returned, in radians, for an empty answer when UseDefaultValue is true; 0 until set.
        /// </summary>
        public double DefaultValue
        {
            get { return DefaultValueWorker == null ? 0.0 : (double)DefaultValueWorker; }
            set { DefaultValueWorker = value; }
        }
        #endregion

        #region members exposed to internal
        internal override unsafe PromptResult DoIt()
        {
            int flags = GetInitGetFlags();
            if (mbUseDashedLine)
                flags |= InitGetDashedLine;
            Module1.zcedInitGet(flags, Keywords.ToNativeList());
            Point3d basePoint = mBasePoint;
            double value;
            int status = Module1.zcedGetAngle(mbUseBasePoint ? &basePoint : null, GetDisplayMessage(), out value);
            return Complete(status, new PromptDoubleResult(PromptStatus.OK, value));
        }
        #endregion
    }
}

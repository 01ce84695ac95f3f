using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for a distance prompt: the user types a number, or gives a point whose distance
    /// from the base point (or from a second point the host asks for) is the answer.
    /// </summary>
    public sealed class PromptDistanceOptions : PromptNumericalOptions
    {
        #region private member variables
        private Point3d mBasePoint;
        private bool mbUseBasePoint;
        private bool mbUseDashedLine;
        private bool mbOnly2d;
        #endregion

        #region signatures
        public PromptDistanceOptions(string message)
            : base(message)
        {
        }

        public PromptDistanceOptions(string messageAndKeywords, string globalKeywords)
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
        /// When true, the distance is measured in the XY plane only.
        /// </summary>
        public bool Only2d
        {
            get { return mbOnly2d; }
            set { mbOnly2d = value; }
        }

        /// <summary>
        /// Returned for an empty answer when UseDefaultValue is true; 0 until set.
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
            if (mbOnly2d)
                flags |= InitGetOnly2d;
            Module1.zcedInitGet(flags, Keywords.ToNativeList());
            Point3d basePoint = mBasePoint;
            double value;
            int status = Module1.zcedGetDist(mbUseBasePoint ? &basePoint : null, GetDisplayMessage(), out value);
            return Complete(status, new PromptDoubleResult(PromptStatus.OK, value));
        }
        #endregion
    }
}

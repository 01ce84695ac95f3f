/*
 * Gathers the settings for a point prompt and runs it. GetInitGetFlags folds AllowNone,
 * UseDashedLine and AllowArbitraryInput into one flag word, zcedInitGet registers that word with
 * the keywords, and zcedGetPoint reads the point. PromptCornerOptions derives from this class and
 * reuses GetInitGetFlags, so a change to the flags reaches corner prompts too.
 */
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for a point prompt. With UseBasePoint the host draws a rubber band from BasePoint to
    /// the cursor.
    /// </summary>
    public class PromptPointOptions : PromptOptions
    {
        #region private member variables
        private Point3d mBasePoint;
        private bool mbUseBasePoint;
        private bool mbUseDashedLine;
        private bool mbAllowNone;
        private bool mbAllowArbitraryInput;
        #endregion

        #region signatures
        public PromptPointOptions(string message)
            : base(message)
        {
        }

        public PromptPointOptions(string messageAndKeywords, string globalKeywords)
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

        public bool AllowNone
        {
            get { return mbAllowNone; }
            set { mbAllowNone = value; }
        }

        /// <summary>
        /// When true, text that is neither a point nor a keyword is returned as a keyword answer.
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
            // GetNoNullFlag from the base gives the starting bits for AllowNone. The other options
            // are OR-ed on, so each one adds its own bit and never clears another.
            int flags = GetNoNullFlag(mbAllowNone);
            if (mbUseDashedLine)
                flags |= InitGetDashedLine;
            if (mbAllowArbitraryInput)
                flags |= InitGetArbitraryInput;
            return flags;
        }

        internal override unsafe PromptResult DoIt()
        {
            Module1.zcedInitGet(GetInitGetFlags(), Keywords.ToNativeList());
            // The base point is copied into a local so its address can be taken, because & cannot
            // be applied to a field of a class without fixed.
            Point3d basePoint = mBasePoint;
            Point3d value;
            // When UseBasePoint is false, zcedGetPoint is passed a null pointer instead of the
            // address, so BasePoint is then not passed at all.
            int status = Module1.zcedGetPoint(mbUseBasePoint ? &basePoint : null, GetDisplayMessage(), out value);
            return Complete(status, new PromptPointResult(PromptStatus.OK, value));
        }
        #endregion
    }
}

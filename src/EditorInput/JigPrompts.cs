using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed partial class JigPrompts
    {
        #region private member variables
        /// <summary>
        /// This holds the last drag status and result. Internal readers see them through DragStatus
        /// and Result.
        /// </summary>
        private ZcEdJig.DragStatus mStatus;
        private Jig mpJig;
        private PromptResult mPromptRet;
        #endregion

        #region signatures
        /// <summary>
        /// Only internal code creates instances, and each is bound to a single jig.
        /// </summary>
        internal JigPrompts(Jig jig)
        {
            mpJig = jig;
        }

        /// <summary>
        /// To acquire angle
        /// </summary>
        /// <param name="messageAndKeywords">message</param>
        /// <param name="globalKeywords">keywords</param>
        public PromptDoubleResult AcquireAngle(string messageAndKeywords, string globalKeywords)
        {
            // Each convenience overload builds a fresh options object and forwards it to the
            // overload that takes options.
            return AcquireAngle(new JigPromptAngleOptions(messageAndKeywords, globalKeywords));
        }

        /// <summary>
        /// To acquire angle
        /// </summary>
        /// <param name="message">message</param>
        public PromptDoubleResult AcquireAngle(string message)
        {
            // With a message only, there are no global keywords.
            return AcquireAngle(new JigPromptAngleOptions(message));
        }

        /// <summary>
        /// To acquire angle
        /// </summary>
        public PromptDoubleResult AcquireAngle()
        {
            // With no arguments, the options use an empty message.
            return AcquireAngle(new JigPromptAngleOptions());
        }

        /// <summary>
        /// To acquire distance
        /// </summary>
        /// <param name="messageAndKeywords">message</param>
        /// <param name="globalKeywords">keywords</param>
        public PromptDoubleResult AcquireDistance(string messageAndKeywords, string globalKeywords)
        {
            // Each convenience overload builds a fresh options object and forwards it to the
            // overload that takes options.
            return AcquireDistance(new JigPromptDistanceOptions(messageAndKeywords, globalKeywords));
        }

        /// <summary>
        /// To acquire distance
        /// </summary>
        /// <param name="message">message</param>
        public PromptDoubleResult AcquireDistance(string message)
        {
            return AcquireDistance(new JigPromptDistanceOptions(message));
        }

        /// <summary>
        /// To acquire distance
        /// </summary>
        public PromptDoubleResult AcquireDistance()
        {
            return AcquireDistance(new JigPromptDistanceOptions());
        }

        /// <summary>
        /// To acquire point
        /// </summary>
        /// <param name="messageAndKeywords">message</param>
        /// <param name="globalKeywords">keywords</param>
        public PromptPointResult AcquirePoint(string messageAndKeywords, string globalKeywords)
        {
            // Each convenience overload builds a fresh options object and forwards it to the
            // overload that takes options.
            return AcquirePoint(new JigPromptPointOptions(messageAndKeywords, globalKeywords));
        }

        /// <summary>
        /// To acquire point
        /// </summary>
        /// <param name="message">message</param>
        public PromptPointResult AcquirePoint(string message)
        {
            return AcquirePoint(new JigPromptPointOptions(message));
        }

        /// <summary>
        /// To acquire point
        /// </summary>
        public PromptPointResult AcquirePoint()
        {
            return AcquirePoint(new JigPromptPointOptions());
        }

        /// <summary>
        /// To acquire string
        /// </summary>
        /// <param name="messageAndKeywords">message</param>
        /// <param name="globalKeywords">keywords</param>
        public PromptResult AcquireString(string messageAndKeywords, string globalKeywords)
        {
            // Each convenience overload builds a fresh options object and forwards it to the
            // overload that takes options.
            return AcquireString(new JigPromptStringOptions(messageAndKeywords, globalKeywords));
        }

        /// <summary>
        /// To acquire string
        /// </summary>
        /// <param name="message">message</param>
        public PromptResult AcquireString(string message)
        {
            return AcquireString(new JigPromptStringOptions(message));
        }

        /// <summary>
        /// To acquire string
        /// </summary>
        public PromptResult AcquireString()
        {
            return AcquireString(new JigPromptStringOptions());
        }

        /// <summary>
        /// To acquire angle
        /// </summary>
        /// <param name="options">options</param>
        public unsafe PromptDoubleResult AcquireAngle(JigPromptAngleOptions options)
        {
            ZcEdJig* jig = BeginAcquire(options);
            double value;
            if (options.UseBasePoint)
                mStatus = jig->acquireAngle(out value, options.BasePoint);
            else
                mStatus = jig->acquireAngle(out value);
            return (PromptDoubleResult)EndAcquire(options, new PromptDoubleResult(PromptStatus.OK, value));
        }

        /// <summary>
        /// To acquire distance
        /// </summary>
        /// <param name="options">options</param>
        public unsafe PromptDoubleResult AcquireDistance(JigPromptDistanceOptions options)
        {
            ZcEdJig* jig = BeginAcquire(options);
            double value;
            if (options.UseBasePoint)
                mStatus = jig->acquireDist(out value, options.BasePoint);
            else
                mStatus = jig->acquireDist(out value);
            return (PromptDoubleResult)EndAcquire(options, new PromptDoubleResult(PromptStatus.OK, value));
        }

        /// <summary>
        /// To acquire point
        /// </summary>
        /// <param name="options">options</param>
        public unsafe PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            ZcEdJig* jig = BeginAcquire(options);
            Point3d value;
            if (options.UseBasePoint)
                mStatus = jig->acquirePoint(out value, options.BasePoint);
            else
                mStatus = jig->acquirePoint(out value);
            return (PromptPointResult)EndAcquire(options, new PromptPointResult(PromptStatus.OK, value));
        }

        /// <summary>
        /// To acquire string
        /// </summary>
        /// <param name="options">options</param>
        public unsafe PromptResult AcquireString(JigPromptStringOptions options)
        {
            ZcEdJig* jig = BeginAcquire(options);
            string value;
            mStatus = jig->acquireString(out value);
            return EndAcquire(options, new PromptResult(PromptStatus.OK, value));
        }
        #endregion

        #region private local functions
        /// <summary>
        /// Hands the options' prompt, keywords, input controls and cursor to the native jig before
        /// it acquires.
        /// </summary>
        private unsafe ZcEdJig* BeginAcquire(JigPromptOptions options)
        {
            ZcEdJig* jig = mpJig.GetImpObj();
            jig->setDispPrompt(options.GetDisplayMessage());
            jig->setKeywordList(options.Keywords.ToNativeList());
            jig->setUserInputControls((int)options.UserInputControls);
            jig->setSpecialCursorType((int)options.Cursor);
            return jig;
        }

        /// <summary>
        /// Maps the drag status of the acquisition onto the result and keeps the result as the
        /// last one.
        /// </summary>
        private PromptResult EndAcquire(JigPromptOptions options, PromptResult result)
        {
            if (mStatus > ZcEdJig.DragStatus.kNormal)
            {
                // The native jig numbers only the enabled keywords it was given, while
                // CalculateResult counts every keyword of the collection.
                int enabled = (int)mStatus - 1;
                for (int i = 0; i < options.Keywords.Count; i++)
                {
                    if (options.Keywords[i].Enabled && enabled-- == 0)
                    {
                        mStatus = (ZcEdJig.DragStatus)(i + 1);
                        break;
                    }
                }
            }
            options.CalculateResult(mStatus, result);
            mPromptRet = result;
            return result;
        }
        #endregion

        #region members exposed to internal
        /// <summary>
        /// This is the raw drag status from the last acquisition. CalculateResult maps it to a
        /// PromptStatus.
        /// </summary>
        internal ZcEdJig.DragStatus DragStatus
        {
            get
            {
                return mStatus;
            }
        }

        /// <summary>
        /// This may be null before any acquisition has run.
        /// </summary>
        internal PromptResult Result
        {
            get
            {
                return mPromptRet;
            }
        }

        /// <summary>
        /// Forgets the last result, so that a new drag does not report an older acquisition.
        /// </summary>
        internal void ClearResult()
        {
            mPromptRet = null;
        }
        #endregion
    }
}

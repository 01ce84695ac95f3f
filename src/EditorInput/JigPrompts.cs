using EvnoTec.ZaldeLix.Runtime;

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
        #endregion
    }
}

/*
 * Event-argument types for a string prompt: one holds the PromptStringOptions, the other the
 * result. Each exposes the reference it was given, read-only.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    #region PromptStringOptionsEventArgs
    public sealed class PromptStringOptionsEventArgs : EventArgs
    {
        private PromptStringOptions mStringOptions;
        internal PromptStringOptionsEventArgs(PromptStringOptions stringOptions)
        {
            mStringOptions = stringOptions;
        }
        public PromptStringOptions Options
        {
            get
            {
                return mStringOptions;
            }
        }
    }
    #endregion

    #region PromptStringResultEventArgs
    public sealed class PromptStringResultEventArgs : EventArgs
    {
        /// <summary>
        /// The result is stored as a plain PromptResult; there is no string-specific result type
        /// here.
        /// </summary>
        private PromptResult mPromptResult;
        internal PromptStringResultEventArgs(PromptResult promptResult)
        {
            mPromptResult = promptResult;
        }

        public PromptResult Result
        {
            get
            {
                return mPromptResult;
            }
        }
    }
    #endregion
}

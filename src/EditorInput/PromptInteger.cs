/*
 * Event-argument types for an integer prompt: one holds the PromptIntegerOptions and the other the
 * PromptIntegerResult. Each exposes the reference it was given, read-only.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    #region PromptIntegerOptionsEventArgs
    public sealed class PromptIntegerOptionsEventArgs : EventArgs
    {
        private PromptIntegerOptions mIntOptions;
        internal PromptIntegerOptionsEventArgs(PromptIntegerOptions intOPtions)
        {
            mIntOptions = intOPtions;
        }

        public PromptIntegerOptions Options
        {
            get
            {
                return mIntOptions;
            }
        }
    }
    #endregion
    #region PromptIntegerResultEventArgs
    public sealed class PromptIntegerResultEventArgs : EventArgs
    {
        private PromptIntegerResult mIntRet;
        internal PromptIntegerResultEventArgs(PromptIntegerResult intRet)
        {
            mIntRet = intRet;
        }

        public PromptIntegerResult Result
        {
            get
            {
                return mIntRet;
            }
        }
    }
    #endregion
}

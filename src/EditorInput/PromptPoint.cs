/*
 * Event-argument types for a point prompt: one holds the PromptPointOptions and the other the
 * PromptPointResult. Each exposes the reference it was given, read-only.
 */
using System;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    #region PromptPointOptionsEventArgs
    public sealed class PromptPointOptionsEventArgs : EventArgs
    {
        private PromptPointOptions nPointOptions;
        internal PromptPointOptionsEventArgs(PromptPointOptions pointOptions)
        {
            nPointOptions = pointOptions;
        }
        public PromptPointOptions Options
        {
            get { return nPointOptions; }
        }
    }
    #endregion

    #region PromptPointResultEventArgs
    public sealed class PromptPointResultEventArgs : EventArgs
    {
        private PromptPointResult mPointRet;
        internal PromptPointResultEventArgs(PromptPointResult pointRet)
        {
            mPointRet = pointRet;
        }

        public PromptPointResult Result
        {
            get { return mPointRet; }
        }
    }
    #endregion
}

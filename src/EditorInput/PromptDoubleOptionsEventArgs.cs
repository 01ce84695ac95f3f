/*
 * Event arguments that hold the PromptDoubleOptions object they were built with and expose that
 * same reference read-only.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    #region PromptDoubleOptionsEventArgs
    public sealed class PromptDoubleOptionsEventArgs : EventArgs
    {
        private PromptDoubleOptions mDoubleOpitons;
        internal PromptDoubleOptionsEventArgs(PromptDoubleOptions doubleOptions)
        {
            mDoubleOpitons = doubleOptions;
        }
        public PromptDoubleOptions Options
        {
            get { return mDoubleOpitons; }
        }
    }
    #endregion
}

/*
 * Event arguments that hold the PromptDistanceOptions object they were built with and expose that
 * same reference read-only.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    #region PromptDistanceOptionsEventArgs
    public sealed class PromptDistanceOptionsEventArgs : EventArgs
    {
        private PromptDistanceOptions mDistOptions;
        internal PromptDistanceOptionsEventArgs(PromptDistanceOptions distOptions)
        {
            mDistOptions = distOptions;
        }
        public PromptDistanceOptions Options
        {
            get { return mDistOptions; }
        }
    }
    #endregion
}

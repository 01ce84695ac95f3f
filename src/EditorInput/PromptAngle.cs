/*
 * Event-argument types for an angle prompt: one carries the PromptAngleOptions, the other a
 * PromptDoubleResult. Each stores the reference it is built with and exposes it read-only, so
 * handlers share the caller's object and do not get a copy.
 */
using System;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    #region PromptAngleOptionsEventArgs
    public sealed class PromptAngleOptionsEventArgs : EventArgs
    {
        private PromptAngleOptions mAngleOptions;
        internal PromptAngleOptionsEventArgs(PromptAngleOptions angleOptions)
        {
            mAngleOptions = angleOptions;
        }

        public PromptAngleOptions Options
        {
            get
            {
                return mAngleOptions;
            }
        }
    }
    #endregion

    #region PromptDoubleResultEventArgs
    public sealed class PromptDoubleResultEventArgs : EventArgs
    {
        /// <summary>
        /// An angle result is carried as a plain double result; there is no angle-specific result
        /// type here.
        /// </summary>
        private PromptDoubleResult mDoubleRet;
        internal PromptDoubleResultEventArgs(PromptDoubleResult doubleRt)
        {
            mDoubleRet = doubleRt;
        }

        public PromptDoubleResult Result
        {
            get
            {
                return mDoubleRet;
            }
        }
    }
    #endregion
}

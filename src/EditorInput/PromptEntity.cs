/*
 * Event-argument types for entity prompts, covering options and results for both plain and nested
 * entity selection. Each stores the one reference it is built with and returns it through a
 * read-only property, so handlers see the caller's objects and not copies. Only this assembly can
 * create them, because the constructors are internal.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    #region PromptEntityOptionsEventArgs
    public sealed class PromptEntityOptionsEventArgs : EventArgs
    {
        private PromptEntityOptions entOptions;
        internal PromptEntityOptionsEventArgs(PromptEntityOptions entOptions)
        {
            // The this prefix is required because the parameter has the same name as the field;
            // without it, the assignment would write the parameter to itself.
            this.entOptions = entOptions;
        }

        public PromptEntityOptions Options
        {
            get { return entOptions; }
        }
    }
    #endregion

    #region PromptEntityResultEventArgs
    public sealed class PromptEntityResultEventArgs : EventArgs
    {
        private PromptEntityResult mEntRet;
        internal PromptEntityResultEventArgs(PromptEntityResult entRet)
        {
            mEntRet = entRet;
        }
        public PromptEntityResult Result
        {
            get { return mEntRet; }
        }
    }
    #endregion

    #region PromptNestedEntityOptionsEventArgs
    /// <summary>
    /// The nested variants take PromptNestedEntityOptions and PromptNestedEntityResult, which are
    /// separate types from the plain entity ones.
    /// </summary>
    public sealed class PromptNestedEntityOptionsEventArgs : EventArgs
    {
        private PromptNestedEntityOptions mNesteEntOptions;
        internal PromptNestedEntityOptionsEventArgs(PromptNestedEntityOptions nesteEntOptions)
        {
            mNesteEntOptions = nesteEntOptions;
        }

        public PromptNestedEntityOptions Options
        {
            get { return mNesteEntOptions; }
        }
    }
    #endregion

    #region PromptNestedEntityResultEventArgs
    public sealed class PromptNestedEntityResultEventArgs : EventArgs
    {
        private PromptNestedEntityResult mNesteEntRet;
        internal PromptNestedEntityResultEventArgs(PromptNestedEntityResult nesteEntRet)
        {
            mNesteEntRet = nesteEntRet;
        }
        public PromptNestedEntityResult Result
        {
            get { return mNesteEntRet; }
        }
    }
    #endregion
}

using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// The answer to a file prompt; StringResult is the file name chosen.
    /// </summary>
    public sealed class PromptFileNameResult : PromptResult
    {
        #region signatures
        internal PromptFileNameResult(PromptStatus status, string fileName)
            : base(status, fileName)
        {
        }
        #endregion
    }
}

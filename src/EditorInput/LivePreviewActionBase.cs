/*
 * Base for work queued through LivePreview.QueueAction. Both hooks do nothing unless overridden,
 * so a subclass may override only Execute.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [Wrapper("ZcEdLivePreviewAction")]
    public abstract class LivePreviewActionBase
    {
        #region signatures
        protected LivePreviewActionBase()
        {
        }
        #endregion

        #region virtual member functions
        public virtual void Execute()
        {
        }

        public virtual void OnAborted()
        {
        }
        #endregion
    }
}

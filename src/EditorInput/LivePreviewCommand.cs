using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// This is a live-preview action that carries a command string.
    /// </summary>
    [Wrapper("ZcEdLivePreviewCommand")]
    public sealed class LivePreviewCommand : LivePreviewActionBase
    {
        #region private member variables
        private string m_cmd;
        #endregion
    }
}

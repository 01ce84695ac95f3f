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

        #region signatures
        public LivePreviewCommand(string cmd)
        {
            m_cmd = cmd;
        }
        #endregion

        #region member functions
        /// <summary>
        /// Hands the command string to the host's command line, which runs it as if typed.
        /// </summary>
        public sealed override void Execute()
        {
            Module1.zcedPostCommand(m_cmd);
        }
        #endregion
    }
}

/*
 * Wraps two optional callbacks as a live-preview action: Execute runs the first and OnAborted runs
 * the second. When the matching callback is null, that call does nothing.
 */
using System.Xml.Serialization;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.EditorInput
{
    [WrapperAttribute("ZcEdLivePreviewCallback")]
    public sealed class LivePreviewDelegate : LivePreviewActionBase
    {
        LivePreviewCallback m_actCallback;
        LivePreviewCallback m_abortedCallback;
        /// <summary>
        /// Either argument may be null. Each is stored exactly as passed.
        /// </summary>
        public LivePreviewDelegate(LivePreviewCallback callback, LivePreviewCallback abortedCallback)
        {
            m_actCallback = callback;
            m_abortedCallback = abortedCallback;
        }
        public sealed override void Execute()
        {
            if (null != m_actCallback)
                m_actCallback();
        }
        public sealed override void OnAborted()
        {
            if (null != m_abortedCallback)
                m_abortedCallback();
        }
    }
}

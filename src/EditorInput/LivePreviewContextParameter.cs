/*
 * Carries one live-preview context notification to managed code. LivePreviewContextProxy.OnNotify
 * wraps each native parameter in one of these and passes it as the callback's first argument, and
 * the read-only properties expose its type, value and owning LivePreview.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [Wrapper("ZcEdLivePreviewContextParameter")]
    public sealed class LivePreviewContextParameter
    {
        #region private member variable
        private LivePreviewContextType m_contextType;
        /// <summary>
        /// Typed as object, so callers cast it according to Type.
        /// </summary>
        private object m_contextValue;
        private LivePreview m_livePreview;
        #endregion

        #region signatures
        /// <summary>
        /// Takes the native parameter of a single notification.
        /// </summary>
        internal unsafe LivePreviewContextParameter(
            ZcEdLivePreviewContextParameter* parameter)
        {

        }
        #endregion

        #region public member properties
        /// <summary>
        /// fetch LivePreview
        /// </summary>
        public LivePreview LivePreview
        {
            get
            {
                return m_livePreview;
            }
        }

        /// <summary>
        /// fetch Value
        /// </summary>
        public object Value
        {
            get
            {
                return m_contextValue;
            }
        }

        /// <summary>
        /// fetch Type
        /// </summary>
        public LivePreviewContextType Type
        {
            get
            {
                return m_contextType;
            }
        }
        #endregion
    }
}

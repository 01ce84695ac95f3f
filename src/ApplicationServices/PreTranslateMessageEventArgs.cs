using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Carries the window message before it is dispatched. A handler that sets Handled stops the
    /// message from going further.
    /// </summary>
    public sealed class PreTranslateMessageEventArgs : EventArgs
    {
        private System.Windows.Forms.Message mMessage;
        private bool mbHandled;

        internal PreTranslateMessageEventArgs ( System.Windows.Forms.Message message )
        {
            mMessage = message;
            mbHandled = false;
        }

        public System.Windows.Forms.Message Message
        {
            get
            {
                return mMessage;
            }
        }

        public bool Handled
        {
            get
            {
                return mbHandled;
            }
            set
            {
                mbHandled = value;
            }
        }
    }
}

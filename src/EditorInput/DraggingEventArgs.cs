using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Raised when a drag starts; Prompt is the text the host shows while dragging.
    /// </summary>
    public sealed class DraggingEventArgs : EventArgs
    {
        private string mPrompt;

        internal DraggingEventArgs(string prompt)
        {
            mPrompt = prompt;
        }

        public string Prompt
        {
            get { return mPrompt; }
        }
    }
}

using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Lets the user work in the drawing while a modal dialog is open: the host hides the dialog
    /// window and gives input back to the drawing until End or Dispose shows the dialog again.
    /// </summary>
    public sealed class EditorUserInteraction : IDisposable
    {
        private Editor mEditor;
        private IntPtr mHWnd;
        private bool mbEnded;

        internal unsafe EditorUserInteraction(Editor editor, IntPtr hWnd)
        {
            mEditor = editor;
            mHWnd = hWnd;
            Runtime.Interop.Check(Module1.zcedStartUserInteraction((HWND__*)hWnd.ToPointer()));
        }

        /// <summary>
        /// A WPF window is handled through its native window handle.
        /// </summary>
        internal EditorUserInteraction(Editor editor, System.Windows.Window window)
            : this(editor, new System.Windows.Interop.WindowInteropHelper(window).Handle)
        {
        }

        /// <summary>
        /// Shows the dialog again; later calls do nothing.
        /// </summary>
        public unsafe void End()
        {
            if (mbEnded)
                return;
            mbEnded = true;
            Module1.zcedEndUserInteraction((HWND__*)mHWnd.ToPointer());
        }

        public void Dispose()
        {
            End();
        }
    }
}

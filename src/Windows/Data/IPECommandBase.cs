using System;
using System.Windows.Input;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The base of the in-place text editor's ribbon commands. An undoable command's change can be
    /// undone in the editor.
    /// </summary>
    public class IPECommandBase : ICommand
    {
        private readonly bool mIsUndoable;

        public IPECommandBase()
            : this(true)
        {
        }

        public IPECommandBase(bool isUndoable)
        {
            mIsUndoable = isUndoable;
        }

        public bool IsUndoable
        {
            get { return mIsUndoable; }
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The commands act on the in-place editor, so they run only while one is open.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return EvnoTec.ZaldeLix.ApplicationServices.InplaceTextEditor.Current != null;
        }

        public virtual void Execute(object parameter)
        {
        }

        protected void OnCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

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

        /// <summary>
        /// Runs the command's action on the editor (none open: nothing): import text, upper or
        /// lower case, the character set of the CommandParameter, the options toolbar, and the
        /// paragraph, columns, field and find-and-replace dialogs. While a command that is not
        /// undoable runs, the editor records no undo steps.
        /// </summary>
        public virtual void Execute(object parameter)
        {
            EvnoTec.ZaldeLix.ApplicationServices.InplaceTextEditor editor = EvnoTec.ZaldeLix.ApplicationServices.InplaceTextEditor.Current;
            if (editor == null)
                return;
            bool disabled = editor.UndoRecordingDisabled;
            editor.UndoRecordingDisabled = disabled || !mIsUndoable;
            try
            {
                int value = 0;
                if (this is ImportCommand)
                    editor.ImportTextDialog();
                else if (this is UppercaseCommand || this is LowercaseCommand)
                    EvnoTec.ZaldeLix.Internal.Utils.changeCase(this is UppercaseCommand);
                else if (this is CharacterSetCommand && PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
                    EvnoTec.ZaldeLix.Internal.Utils.setCharSet(value);
                else if (this is OptionsCommand)
                    editor.ToolbarOptionHidden = !editor.ToolbarOptionHidden;
                else if (this is ParagraphAlignmentOpionsCommand)
                    editor.ParagraphDialog();
                else if (this is ColumnsSettingsDialogCommand)
                    editor.ColumnsDialog(0);
                else if (this is FieldDialogCommand)
                    editor.FieldDialog(null);
                else if (this is FindReplaceCommand || this is FindTextCommand)
                    editor.FindAndReplaceDialog();
            }
            finally
            {
                editor.UndoRecordingDisabled = disabled;
            }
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

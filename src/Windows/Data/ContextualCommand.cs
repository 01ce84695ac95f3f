/*
 * Ribbon commands for the contextual text-editing tab, where each subclass of ContextualCommand
 * overrides Execute to forward to one Utils call, and the base ties CanExecute to whether
 * RibbonUpdataEngine reports a current document. Commands that need a choice read the bound
 * parameter's "CommandParameter" entry through PropertyInfoBase.GetParameter, turn it into a
 * string with Convert.ToString and parse it with PropertyInfoBase.string2int. When that parse
 * fails, nothing runs. A few also read a "Text" entry. The parsed integer then picks a Utils call
 * or is passed on, sometimes shifted first, as in the column and line-spacing commands.
 */
using System;
using System.Text;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.Windows.Data;
using System.Globalization;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The base of the contextual tabs' commands: each runs its action at once, whenever a
    /// document is active.
    /// </summary>
    public abstract class ContextualCommand : System.Windows.Input.ICommand
    {
        /// <summary>
        /// Raised only through OnCanExecuteChanged, so a subclass whose CanExecute result changes
        /// must call that method or bound controls will not re-query.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// WPF calls this each time it re-queries the command; the result follows
        /// RibbonUpdataEngine.CurDoc(), so with no active document every derived command that does
        /// not override it is disabled.
        /// </summary>
        public virtual bool CanExecute(Object parameter)
        {
            return RibbonUpdataEngine.CurDoc() != null;
        }

        /// <summary>
        /// Does nothing by default, so a subclass that does not override Execute gives a button
        /// with no effect.
        /// </summary>
        public virtual void Execute(Object parameter)
        {
        }

        protected void OnCanExecuteChanged()
        {
            // Copying the delegate to a local before the null test means a handler removed between
            // the test and the call cannot leave a null to invoke.
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /*
     * 此类用于处理合并段落命令
     */
    public class MergeParagraphCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.combineParagraphs();
        }
    }

    /*
     * 此类用于处理Undo命令，如果可以Undo
     */
    public class UndoCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.setUndo();
        }
    }

    /*
     * 此类用于处理Redo命令，如果可以Redo
     */
    public class RedoCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.setRedo();
        }
    }
    /*
     * 此类用于处理Copy命令，如果可以选择Copy
     */
    public class CopyCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.textCopy();
        }
    }
    /*
     * 此类用于处理Cut命令，如果可以选择Cut
     */
    public class CutCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.textCut();
        }
    }

    /*
     * 此类用于处理选择拼写检查中的语言
     */
    public class SpellDialogCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.ChangeSpellingRule();
        }
    }

    /*
     * 此类用于处理静态列处理。
     */
    public class StaticColumnsCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            // The first parse reads the menu code; codes above 7 mean horizontal static columns,
            // and for those the value is overwritten by a second parse of the bound Text.
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                bool staticHorizon = (value >7)? true : false;
                if (staticHorizon)
                {
                    if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "Text")), ref value))
                    {
                        // The column count parsed from Text goes to Utils.OnColumn with the second
                        // flag true; if Text does not parse as an integer, nothing is called.
                        Utils.OnColumn(value, staticHorizon, false);
                    }

                }
                else
                {
                    // Codes 3 and 4 mark static columns; subtracting 2 turns them into 1 and 2, so
                    // code 4 calls OnColumn(2, false, true).
                    bool isStatic = (3 == value || 4 == value) ? true : false;
                    if (isStatic)
                    {
                        Utils.OnColumn(value - 2, false, isStatic);
                    }
                    else
                    {
                        // Other codes pass through unchanged except 2, which is sent as 3; code 2
                        // calls OnColumn(3, false, false), and code 6 calls OnColumn(6, false,
                        // false), the same call ColumnDialogCommand makes.
                        Utils.OnColumn((value == 2) ? 3 : value, false, false);
                    }
                }
               
            }
        }
    }

    /*
     * 此类用于处理数字属性。
     */
    public class NumberingCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            // Nothing is called unless string2int reports success, so this starting 0 is never
            // forwarded on its own.
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                // Codes 10 and 11 are reserved for restart and continue; every other parsed code
                // is treated as a numbering type for Utils.setNumberingType.
                if (10 == value)
                {
                    Utils.setNumberingRestart();
                }

                else if (11 == value)
                {
                    Utils.setNumberingContinue();
                }
                else
                {
                    String num = null;
                    bool add = false;

                    Object text = PropertyInfoBase.GetParameter(parameter, "Text");

                    if( null != text)
                    {
                        // Text is converted with the invariant culture and compared
                        // case-sensitively with the resource string ID_RB4422; add is true only on
                        // an exact match and stays false when Text is null.
                        num = Convert.ToString(text, CultureInfo.InvariantCulture);
                        String none = SupportResourceUtil.GetString("ID_RB4422");
                        add = (0 == string.Compare(num, none, false)) ? true : false;
                    }
                    

                    Utils.setNumberingType(value, add);
                }
            }
        }
    }

    /*
     * 此类用于处理大小写转换。
     */
    public class UpperCaseCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            // UpperCaseCommand passes true and LowerCaseCommand passes false to the same
            // Utils.changeCase call.
            Utils.changeCase(true);
        }
    }

    /*
     * 此类用于处理大小写转换。
     */
    public class LowerCaseCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.changeCase(false);
        }
    }

    /*
     * 此类用于处理行距属性。
     */
    public class LineSpacingMultiplesCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                // The parsed code is shifted up by one before use, so code 0 sends 1; codes 4 and
                // 5 would send 5 and 6, the fixed values MoreLineSpaceCommand and
                // ClearLineSpaceCommand pass directly.
                value = value + 1;
                Utils.setParagraphIndent(value);
            }
        }
    }

    /*
     * 此类用于处理行距属性更多功能。
     */
    public class MoreLineSpaceCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.setParagraphIndent(5);
        }
    }

    /*
     * 此类用于处理行距属性清除功能。
     */
    public class ClearLineSpaceCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.setParagraphIndent(6);
        }
    }

    /*
     * 此类用于处理插入锚点。
     */
    public class AttachmentPointCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                // The parsed code is forwarded unchanged; no range check is made here.
                Utils.changeMtextAttachment(value);
            }
        }
    }

    /*
     * 此类用于处理设置背景遮罩。
     */
    public class BackgroundMaskCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.changeBackground();
        }
    }
    
    /*
     * 此类用于删除格式。
     */
    public class RemoveFormatCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                // Codes 1, 2 and 3 select removeCharacterFormatting, removeParagraphFormatting or
                // removeAllFormatting; any other parsed code is ignored.
                switch (value)
                {
                    case 1:
                        {
                            Utils.removeCharacterFormatting();
                        }
                        break;
                    case 2:
                        {
                            Utils.removeParagraphFormatting();
                        }
                        break;
                    case 3:
                        {
                            Utils.removeAllFormatting();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
    
    /*
     * 此类用于处理选择性粘贴。
     */
    public class SpecialPasteCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                // The parsed code goes to Utils.specialPaste as it is; any range handling happens
                // there.
                Utils.specialPaste(value);
            }
        }
    }

    /*
     * 此类用于处理特殊字符表。
     */
    public class DefinedSymbolsCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                Utils.insertSymbol(value);
            }
        }
    }

    /*
     * 此类用于处理修订拼写、可选项、设置默认语言。
     */
    public class EditDictionaryCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            Utils.ChangeSpellingDictionary();
        }
    }

    /*
     * 此类用于处理插入菜单。
     */
    public class InsertCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                // Codes 1 to 3 select insertField, insertText or findAndReplace; other codes do
                // nothing.
                switch (value)
                {
                    case 1:
                        {
                            Utils.insertField();
                        }
                        break;
                    case 2:
                        {
                            Utils.insertText();
                        }
                        break;
                    case 3:
                        {
                            Utils.findAndReplace();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /*
     * 此类用于处理字体表
     */
    public class CharactSetCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                // Like the symbol and editor commands, this passes the parsed code through without
                // mapping it.
                Utils.setCharSet(value);
            }
        }
    }

    /*
     * 此类用于处理编辑菜单。
     */
    public class EditorCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                Utils.setEditor(value);
            }
        }
    }

    /*
     * 此类用于处理段落属性。
     */
    public class ParagraphDialogCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            // The dialog opens only when Utils.isSimpleMtext() is true; otherwise Execute returns
            // without effect even though CanExecute allowed the click.
            if (Utils.isSimpleMtext())
            {
                Utils.OnParagraphDialog();
            }
        }
    }

    /*
    * 此类用于处理列的属性。
    */
    public class ColumnDialogCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            // Both conditions must hold; code 6 with both flags false matches what
            // StaticColumnsCommand sends for its code 6.
            if (Utils.isSimpleMtext() && !Utils.IsForbitColumn())
            {
                Utils.OnColumn(6, false, false);
            }
        }
    }

    /*
     * 此类用于处理增加缩进
     */
    public class IndentCommand : ContextualCommand
    {
        public override void Execute(Object parameter)
        {
            int value = 0;
            if (PropertyInfoBase.string2int(Convert.ToString(PropertyInfoBase.GetParameter(parameter, "CommandParameter")), ref value))
            {
                // Only 0 and 1 are acted on, 0 decreasing and 1 increasing the indent; other
                // values fall through silently.
                if (0 == value)
                {
                    Utils.decreaseIndent();
                }
                else if (1 == value)
                {
                    Utils.increaseIndent();
                }
            }
        }
    }
}

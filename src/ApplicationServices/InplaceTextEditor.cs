/*
 * Wraps the host's native in-place text editor so managed code can drive its clipboard, undo,
 * dialog and display operations and read its state. Each member casts the pointer from GetImpObj
 * to the native editor type and calls the matching native function. Most calls that return a
 * status pass it to Interop.Check, but a few ignore what the native side returns. The static
 * Current property wraps the editor the host reports as active, and the static Invoke opens an
 * editor on an MText using a settings object. Booleans cross the boundary as single bytes.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Colors;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    [Wrapper("ZcEdInplaceTextEditor")]
    public partial class InplaceTextEditor : TextEditor
    {
        /// <summary>
        /// Takes an existing native pointer; autoDelete tells the base wrapper whether it owns that
        /// pointer, and Current passes false.
        /// </summary>
        internal InplaceTextEditor(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
        #region Override
        /// <summary>
        /// Does nothing, so disposing this wrapper never deletes the native editor, whatever
        /// autoDelete value was given.
        /// </summary>
        protected override void DeleteUnmanagedObject()
        {
        }
        #endregion

        #region Functions
        /// <summary>
        /// The managed TextUndoType is cast straight to the native enum, so both enums must keep
        /// the same numeric values.
        /// </summary>
        public unsafe void AddUndoMarker(InplaceTextEditor.TextUndoType undoType)
        {
            Interop.Check(ZcEdInplaceTextEditor.addUndoMarker((ZcEdInplaceTextEditor*)GetImpObj(), (ZcEdInplaceTextEditor.TextUndoType)undoType));
        }

        /// <summary>
        /// staticColumnCount goes to the native columns dialog unchanged; no range check is done on
        /// the managed side.
        /// </summary>
        public unsafe void ColumnsDialog(int staticColumnCount)
        {
            Interop.Check(ZcEdInplaceTextEditor.columnsDialog((ZcEdInplaceTextEditor*)GetImpObj(), staticColumnCount));
        }
        /// <summary>
        /// Copy, Cut and Paste don't consult CanCopy, CanCut or CanPaste first, so a caller that
        /// wants to avoid a failing call must check those properties itself.
        /// </summary>
        public unsafe void Copy()
        {
            Interop.Check(ZcEdInplaceTextEditor.copy((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void Cut()
        {
            Interop.Check(ZcEdInplaceTextEditor.cut((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        /// <summary>
        /// The native highlight call's result is not passed to Interop.Check, unlike most
        /// operations here; OtherSymbol and RemoveHightlight follow the same pattern.
        /// </summary>
        public unsafe void DrawHightlight()
        {
            ZcEdInplaceTextEditor.drawHightlight((ZcEdInplaceTextEditor*)GetImpObj());
        }
        /// <summary>
        /// A null field reaches the native dialog as a null pointer. Otherwise the field's own
        /// native object is passed, so the field must still hold one.
        /// </summary>
        public unsafe void FieldDialog(Field field)
        {
            if (field == null)
            {
                Interop.Check(ZcEdInplaceTextEditor.fieldDialog((ZcEdInplaceTextEditor*)GetImpObj(), null));
            }
            else
            {
                var fieldptr = field.UnmanagedObject;
                Interop.Check(ZcEdInplaceTextEditor.fieldDialog((ZcEdInplaceTextEditor*)GetImpObj(), (ZcDbField*)fieldptr.ToPointer()));
            }
        }

        /// <summary>
        /// Each dialog method only forwards to the native editor and checks its status; none of
        /// them passes data back to managed code.
        /// </summary>
        public unsafe void FindAndReplaceDialog()
        {
            Interop.Check(ZcEdInplaceTextEditor.findAndReplaceDialog((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void HelpDialog()
        {
            Interop.Check(ZcEdInplaceTextEditor.helpDialog((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void HightlightColorDialog()
        {
            Interop.Check(ZcEdInplaceTextEditor.hightlightColorDialog((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void ImportTextDialog()
        {
            Interop.Check(ZcEdInplaceTextEditor.importTextDialog((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        /// <summary>
        /// Static, so it needs no editor instance; it opens one for mtext with the given settings.
        /// Neither argument is checked for null, and a null one throws when its native pointer is
        /// read.
        /// </summary>
        public static unsafe void Invoke(MText mtext, InplaceTextEditorSettings settings)
        {
            var mtxtptr = mtext.UnmanagedObject;
            var sett = settings.GetImpObj();
            Interop.Check(ZcEdInplaceTextEditor.invoke((ZcDbMText*)mtxtptr.ToPointer(), sett));
        }

        public unsafe void NewFeatureWorkShop()
        {
            Interop.Check(ZcEdInplaceTextEditor.newFeatureWorkShop((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void OtherSymbol()
        {
            ZcEdInplaceTextEditor.otherSymbol((ZcEdInplaceTextEditor*)GetImpObj());
        }

        public unsafe void ParagraphDialog()
        {
            Interop.Check(ZcEdInplaceTextEditor.paragraphDialog((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void Paste()
        {
            Interop.Check(ZcEdInplaceTextEditor.paste((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void PasteWithoutFormats()
        {
            Interop.Check(ZcEdInplaceTextEditor.pasteWithoutFormats((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void Redo()
        {
            Interop.Check(ZcEdInplaceTextEditor.redo((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void RemoveHightlight()
        {
            ZcEdInplaceTextEditor.removeHightlight((ZcEdInplaceTextEditor*)GetImpObj());
        }

        /// <summary>
        /// Sets the static column count directly from the argument, without going through
        /// ColumnsDialog.
        /// </summary>
        public unsafe void SetStaticColumnsWithCount(int columnCount)
        {
            Interop.Check(ZcEdInplaceTextEditor.setStaticColumnsWithCount((ZcEdInplaceTextEditor*)GetImpObj(), columnCount));
        }

        public unsafe void SpellDictionaryDialog()
        {
            Interop.Check(ZcEdInplaceTextEditor.spellDictionaryDialog((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void SpellSettingDialog()
        {
            Interop.Check(ZcEdInplaceTextEditor.spellSettingDialog((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void StackPropertyDialog()
        {
            Interop.Check(ZcEdInplaceTextEditor.stackPropertyDialog((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        /// <summary>
        /// Undo and Redo don't read CanUndo or CanRedo first; any refusal comes back only through
        /// the status passed to Interop.Check.
        /// </summary>
        public unsafe void Undo()
        {
            Interop.Check(ZcEdInplaceTextEditor.undo((ZcEdInplaceTextEditor*)GetImpObj()));
        }

        public unsafe void WipeoutDialog()
        {
            Interop.Check(ZcEdInplaceTextEditor.wipeoutDialog((ZcEdInplaceTextEditor*)GetImpObj()));
        }
        #endregion
        #region Properties
        /// <summary>
        /// Every bool getter here marshals the native result as one byte (U1), which matches a C++
        /// bool rather than a four-byte Win32 BOOL.
        /// </summary>
        public unsafe bool CanPaste
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_canPaste((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }

        public unsafe bool CanCopy
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_canCopy((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }

        public unsafe bool CanCut
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_canCut((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }

        /// <summary>
        /// The setter passes its native status to Interop.Check; the getter reads the flag
        /// directly.
        /// </summary>
        public unsafe bool UndoRecordingDisabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_undoRecordingDisabled((ZcEdInplaceTextEditor*)GetImpObj());
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Interop.Check(ZcEdInplaceTextEditor.set_undoRecordingDisabled((ZcEdInplaceTextEditor*)GetImpObj(), value));
            }
        }

        /// <summary>
        /// The native side offers only a toggle, so the setter reads the current state and toggles
        /// only when it differs. For example, setting true when the state is already true leaves it
        /// unchanged, whereas an unconditional toggle would turn it off.
        /// </summary>
        public unsafe bool Wysiwyg
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_wysiwyg((ZcEdInplaceTextEditor*)GetImpObj());
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (value != ZcEdInplaceTextEditor.get_wysiwyg((ZcEdInplaceTextEditor*)GetImpObj()))
                {
                    ZcEdInplaceTextEditor.toggleWysiwyg((ZcEdInplaceTextEditor*)GetImpObj());
                }
            }
        }

        /// <summary>
        /// Read-only; the native alignment value is returned as TextEditorParagraph.AlignmentType.
        /// </summary>
        public unsafe TextEditorParagraph.AlignmentType alginment
        {
            get
            {
                return ZcEdInplaceTextEditor.get_alignmeng((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }
        /// <summary>
        /// The native color packs red in the low byte, green in the next byte and blue in the
        /// third, and the top byte is dropped. For 0x00FF8040 the casts and shifts give red 0x40,
        /// green 0x80 and blue 0xFF.
        /// </summary>
        public unsafe Color LayerColor
        {
            get
            {
                uint color = ZcEdInplaceTextEditor.get_layerColor((ZcEdInplaceTextEditor*)GetImpObj());
                return Color.FromRgb((Byte)color, (Byte)(color >> 8), (Byte)(color >> 16));
            }
        }
        /// <summary>
        /// The setter calls the native function without checking a result; ToolbarOptionHidden,
        /// ToolbarHidden, OpaqueBackground and RulerHidden set their values the same way.
        /// </summary>
        public unsafe bool CanExitEditor
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_canExitEditor((ZcEdInplaceTextEditor*)GetImpObj());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ZcEdInplaceTextEditor.set_canExitEditor((ZcEdInplaceTextEditor*)GetImpObj(), value);
            }
        }
        public unsafe bool ToolbarOptionHidden
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_toolbarOptionHidden((ZcEdInplaceTextEditor*)GetImpObj());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ZcEdInplaceTextEditor.set_toolbarOptionHidden((ZcEdInplaceTextEditor*)GetImpObj(), value);
            }
        }

        public unsafe bool ToolbarHidden
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_toolbarHidden((ZcEdInplaceTextEditor*)GetImpObj());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ZcEdInplaceTextEditor.set_toolbarHidden((ZcEdInplaceTextEditor*)GetImpObj(), value);
            }
        }

        /// <summary>
        /// Read-only, unlike OpaqueBackground below, which can also be set.
        /// </summary>
        public unsafe bool ForcedOpaqueBackground
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_forcedOpaqueBackground((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }

        public unsafe bool OpaqueBackground
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_opaqueBackground((ZcEdInplaceTextEditor*)GetImpObj());
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ZcEdInplaceTextEditor.set_opaqueBackground((ZcEdInplaceTextEditor*)GetImpObj(), value);
            }
        }

        public unsafe bool RulerHidden
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_rulerHidden((ZcEdInplaceTextEditor*)GetImpObj());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                ZcEdInplaceTextEditor.set_rulerHidden((ZcEdInplaceTextEditor*)GetImpObj(), value);
            }
        }
        /// <summary>
        /// Read-only; RulerHidden can be set whatever this reports, because nothing here ties the
        /// two properties together.
        /// </summary>
        public unsafe bool RulerSupported
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_RulerSupported((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }
        /// <summary>
        /// Uses the same read-then-toggle pattern as Wysiwyg, because the native side exposes
        /// toggleSpeller rather than a setter.
        /// </summary>
        public unsafe bool SpellerEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_spellerEnabled((ZcEdInplaceTextEditor*)GetImpObj());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (value != ZcEdInplaceTextEditor.get_spellerEnabled((ZcEdInplaceTextEditor*)GetImpObj()))
                {
                    ZcEdInplaceTextEditor.toggleSpeller((ZcEdInplaceTextEditor*)GetImpObj());
                }
            }
        }
        public unsafe bool ParagraphSupported
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_paragraphSupported((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }
        public unsafe bool MultiAttribute
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_multiAttribute((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }
        /// <summary>
        /// Returns a bool flag from the native get_text call, not the text content.
        /// </summary>
        public unsafe bool Text
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_text((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }
        public unsafe bool SimpleMText
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_simpleMText((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }
        public unsafe bool TableCell
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_tableCell((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }
        /// <summary>
        /// Unlike most setters here, this one passes its native status to Interop.Check.
        /// </summary>
        public unsafe bool Annotative
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_annotative((ZcEdInplaceTextEditor*)GetImpObj());
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Interop.Check(ZcEdInplaceTextEditor.set_annotative((ZcEdInplaceTextEditor*)GetImpObj(), value));
            }
        }
        /// <summary>
        /// CanRedo and CanUndo only read native state; Redo and Undo do not consult them.
        /// </summary>
        public unsafe bool CanRedo
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_canRedo((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }
        public unsafe bool CanUndo
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return ZcEdInplaceTextEditor.get_canUndo((ZcEdInplaceTextEditor*)GetImpObj());
            }
        }
        /// <summary>
        /// Each read builds a new wrapper with autoDelete false around the host's active editor.
        /// Two reads therefore give separate wrapper objects over the same native pointer, and
        /// neither of them deletes it.
        /// </summary>
        public static unsafe InplaceTextEditor Current
        {
            get
            {
                IntPtr res = new IntPtr(ZcEdInplaceTextEditor.CurrentInplaceTextEditor());
                return new InplaceTextEditor(res, false);
            }
        }

        #endregion

        /// <summary>
        /// Values start at 1 and each later member adds one, so UndoBoldOn is 2 and UndoItalicOn is
        /// 4. Because AddUndoMarker casts these values to the native enum, inserting or reordering
        /// members would shift every later value.
        /// </summary>
        public enum TextUndoType
        {
            UndoTyping = 1,
            UndoBoldOn,
            UndoBoldOff,
            UndoItalicOn,
            UndoItalicOff,
            UndoUnderlineOn,
            UndoUnderlineOff,
            UndoOverlineOn,
            UndoOverlineOff,
            UndoFont,
            UndoHeight,
            UndoColor,
            UndoObliqueAngle,
            UndoWidthScale,
            UndoTrackingFactor,
            UndoLanguage,
            UndoBackspace,
            UndoDelete,
            UndoPaste,
            UndoCut,
            UndoStack,
            UndoUnstack,
            UndoStackProperties,
            UndoFieldInsert,
            UndoFieldConvert,
            UndoFieldUpdate,
            UndoSymbolInsert,
            UndoAutoField,
            UndoAutoStack,
            UndoAutoSymbol,
            UndoAutoDTextEscape,
            UndoAutoMifOrCif,
            UndoAutoDimension,
            UndoAutoDimBreak,
            UndoAutoSpell,
            UndoStyle,
            UndoAttachment,
            UndoChangeCase,
            UndoImportText,
            UndoCombineParagraphs,
            UndoRemoveCharFormatting,
            UndoRemoveParaFormatting,
            UndoRemoveAllFormatting,
            UndoReplaceAll,
            UndoReplace,
            UndoParagraphAttributes,
            UndoSetDefinedWidth,
            UndoSetDefinedHeight,
            UndoCharAttributes,
            UndoWipeout,
            UndoDimensionInsert,
            UndoDimBreakInsert,
            UndoCustomConvert,
            UndoDeleteAndMoveSelection,
            UndoParagraphNumbering,
            UndoCursorAttributes,
            UndoColumns,
            UndoAnnoState,
            UndoDimensionTweak,
            UndoDimensionSymbol,
            UndoDimensionTemplate
        }
    }
}

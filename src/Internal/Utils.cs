using System;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Internal
{
	/// <summary>
	/// Helpers over the drawing database for the layer's own features.
	/// </summary>
	public partial class Utils
	{
		/// <summary>
		/// The factor that turns a length in the first insertion units into the second; 1 when
		/// either drawing has no units.
		/// </summary>
		public static double GetUnitsConversion(UnitsValue from, UnitsValue to)
		{
			return Module1.zcdbGetUnitsConversion(from, to);
		}
	
		// ---- The MText in-place editor, as the ribbon's contextual commands drive it. Each acts on
		// the editor of the running session and does nothing when no MText is being edited.

		public static void combineParagraphs() { Module1.zcIpeEdit("combineParagraphs", 0); }
		public static void setUndo() { Module1.zcIpeEdit("undo", 0); }
		public static void setRedo() { Module1.zcIpeEdit("redo", 0); }
		public static void textCopy() { Module1.zcIpeEdit("copy", 0); }
		public static void textCut() { Module1.zcIpeEdit("cut", 0); }
		public static void ChangeSpellingRule() { Module1.zcIpeEdit("spellSettings", 0); }
		public static void ChangeSpellingDictionary() { Module1.zcIpeEdit("spellDictionary", 0); }

		/// <summary>
		/// Columns: a count of static columns, dynamic columns (auto height or manual), none, or
		/// the columns dialog (6).
		/// </summary>
		public static void OnColumn(int value, bool staticHorizon, bool isStatic)
		{
			Module1.zcIpeColumns(value, staticHorizon, isStatic);
		}

		public static void setNumberingRestart() { Module1.zcIpeEdit("numberingRestart", 0); }
		public static void setNumberingContinue() { Module1.zcIpeEdit("numberingContinue", 0); }
		public static void setNumberingType(int type, bool add) { Module1.zcIpeEdit(add ? "numberingAdd" : "numbering", type); }
		public static void changeCase(bool upper) { Module1.zcIpeEdit(upper ? "upperCase" : "lowerCase", 0); }
		public static void setParagraphIndent(int value) { Module1.zcIpeEdit("paragraphIndent", value); }
		public static void changeMtextAttachment(int value) { Module1.zcIpeEdit("attachment", value); }
		public static void changeBackground() { Module1.zcIpeEdit("background", 0); }
		public static void removeCharacterFormatting() { Module1.zcIpeEdit("removeCharacterFormatting", 0); }
		public static void removeParagraphFormatting() { Module1.zcIpeEdit("removeParagraphFormatting", 0); }
		public static void removeAllFormatting() { Module1.zcIpeEdit("removeAllFormatting", 0); }
		public static void specialPaste(int value) { Module1.zcIpeEdit("specialPaste", value); }
		public static void insertSymbol(int value) { Module1.zcIpeEdit("symbol", value); }
		public static void insertField() { Module1.zcIpeEdit("field", 0); }
		public static void insertText() { Module1.zcIpeEdit("importText", 0); }
		public static void findAndReplace() { Module1.zcIpeEdit("findAndReplace", 0); }
		public static void setCharSet(int value) { Module1.zcIpeEdit("charSet", value); }
		public static void setEditor(int value) { Module1.zcIpeEdit("editor", value); }
		public static void OnParagraphDialog() { Module1.zcIpeEdit("paragraphDialog", 0); }
		public static void decreaseIndent() { Module1.zcIpeEdit("decreaseIndent", 0); }
		public static void increaseIndent() { Module1.zcIpeEdit("increaseIndent", 0); }

		/// <summary>
		/// True when the editor edits a full MText (paragraphs and columns supported).
		/// </summary>
		public static bool isSimpleMtext() { return Module1.zcIpeIsFullMText(); }

		/// <summary>
		/// True when columns are not allowed (a table cell or a multiline attribute).
		/// </summary>
		public static bool IsForbitColumn() { return Module1.zcIpeIsColumnForbidden(); }

		// ---- Underlays (DWF, PDF, DGN) as the ribbon's underlay tab reads and sets them.

		public static unsafe ZcRxClass* IsDwfUnderlay { get { return (ZcRxClass*)Runtime.RXObject.GetClass(typeof(DwfReference)).UnmanagedObject.ToPointer(); } }
		public static unsafe ZcRxClass* IsPdfUnderlay { get { return (ZcRxClass*)Runtime.RXObject.GetClass(typeof(PdfReference)).UnmanagedObject.ToPointer(); } }
		public static unsafe ZcRxClass* IsDgnUnderlay { get { return (ZcRxClass*)Runtime.RXObject.GetClass(typeof(DgnReference)).UnmanagedObject.ToPointer(); } }
		public static unsafe ZcRxClass* IsUnderlayFilter { get { return (ZcRxClass*)Runtime.RXObject.GetClass(typeof(UnderlayReference)).UnmanagedObject.ToPointer(); } }

		public static bool getIsMonochrome(ObjectId id) { return Underlay(id, u => u.Monochrome); }
		public static bool getIsOn(ObjectId id) { return Underlay(id, u => u.IsOn); }
		public static int getContrast(ObjectId id) { return Underlay(id, u => u.Contrast); }
		public static int getFade(ObjectId id) { return Underlay(id, u => u.Fade); }

		/// <summary>
		/// Sets one display property (the ribbon's UnderlayProperty code: contrast, fade, on,
		/// monochrome, then the PDF and DWF contrast and fade) of an underlay.
		/// </summary>
		public static void setDgnProperty(ObjectId id, int property, int value)
		{
			Underlay(id, u =>
			{
				switch (property)
				{
					case 0: case 4: case 6: u.Contrast = value; break;
					case 1: case 5: case 7: u.Fade = value; break;
					case 2: u.IsOn = value != 0; break;
					case 3: u.Monochrome = value != 0; break;
				}
				return 0;
			}, OpenMode.ForWrite);
		}

		private static T Underlay<T>(ObjectId id, Func<UnderlayReference, T> read, OpenMode mode = OpenMode.ForRead)
		{
			DBObject obj = id.Open(mode, false, false);
			try
			{
				UnderlayReference underlay = obj as UnderlayReference;
				if (underlay == null)
					throw new Runtime.Exception(Runtime.ErrorStatus.WrongObjectType);
				return read(underlay);
			}
			finally
			{
				obj.Close();
			}
		}

		/// <summary>
		/// Brings the drawing's display up to date after a display setting changed.
		/// </summary>
		public static void SynchZcadDisplay()
		{
			Module1.zcedUpdateDisplay();
		}

		/// <summary>
		/// True when the object is not checked out to or from another drawing (reference editing).
		/// </summary>
		public static bool IsObjectsNotInLongTrans(ObjectId id)
		{
			return !Module1.zcIsObjectInLongTransaction(id);
		}
}
}

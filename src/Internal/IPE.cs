/*
 * Enums and delegates for the in-place text editor: callback kinds, character and paragraph
 * attribute masks, command and sub-command ids, exit modes, spacing, numbering and alignment
 * choices, and table navigation flags. The mask enums hold one bit per attribute but carry no
 * [Flags] attribute, so ToString on a combined value prints a number rather than member names.
 * Several enums take implicit values from their order, so the position of a member fixes its
 * integer.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Create and Remove values come in pairs for the UI (2, 3) and the toolbar (4, 5).
    /// </summary>
    public enum IPECallbackType
    {
        IPECallbackUpdateUI = 0,
        IPECallbackEnableUI = 1,
        IPECallbackCreateUI = 2,
        IPECallbackRemoveUI = 3,
        IPECallbackCreateToolbar = 4,
        IPECallbackRemoveToolbar = 5
    }

    /// <summary>
    /// Each attribute has its own bit from 0x0001 to 0x0800, so masks combine with |; for example,
    /// BoldFlag | ColorFlag is 0x0041, and a test is (mask &amp; ColorFlag) != 0.
    /// </summary>
    public enum IPECharFlags
    {
        BoldFlag = 0x0001,
        ItalicFlag = 0x0002,
        UnderlineFlag = 0x0004,
        OverlineFlag = 0x0008,
        FontFlag = 0x0010,
        HeightFlag = 0x0020,
        ColorFlag = 0x0040,
        LanguageFlag = 0x0080,
        ObliqueAngleFlag = 0x0100,
        WidthScaleFlag = 0x0200,
        TrackingFactorFlag = 0x0400,
        FlowAlignFlag = 0x0800,
    }

    public enum IPECharFlowType
    {
        FlowBase = 0,
        FlowCenter = 1,
        FlowTop = 2
    }

    /// <summary>
    /// IPENoColumnsCommand is 0, which is also the default value of an unset field of this type.
    /// </summary>
    public enum IPEColumnCommandType
    {
        IPENoColumnsCommand = 0,
        IPEStaticColumnsCommand = 1,
        IPEDynamicColumnsCommand = 2,
        IPEMoreStaticColumnsCommand = 3,
        IPEInsertColumnBreakCommand = 4,
        IPEColumnSettingsCommand = 5
    }

    /// <summary>
    /// Values run 0 to 46 with no gaps; IPEUnknownCmd is 0, so an unset field of this type reads as
    /// unknown.
    /// </summary>
    public enum IPECommands
    {
        IPEUnknownCmd = 0,
        IPESuspendEditorCmd = 1,
        IPEReinstateEditorCmd = 2,
        IPEUndoCmd = 3,
        IPERedoCmd = 4,
        IPEStackCmd = 5,
        IPECloseCmd = 6,
        IPEToggleRulerCmd = 7,
        IPEContextMenuCmd = 8,
        IPESetStyleCmd = 9,
        IPESetFontCmd = 10,
        IPEToggleAnnotativeCmd = 11,
        IPESetTextHeightCmd = 12,
        IPESetColorCmd = 13,
        IPEToggleBoldCmd = 14,
        IPEToggleItalicCmd = 15,
        IPEToggleUnderlineCmd = 16,
        IPEToggleOverlineCmd = 17,
        IPESetObliqueAngleCmd = 18,
        IPESetTrackingFactorCmd = 19,
        IPESetWidthScaleCmd = 20,
        IPEColumnsMenuCmd = 21,
        IPEAttachmentMenuCmd = 22,
        IPELineSpacingMenuCmd = 23,
        IPENumberingMenuCmd = 24,
        IPESymbolMenuCmd = 25,
        IPEParagraphDialogCmd = 26,
        IPEFieldDialogCmd = 27,
        IPESetParagraphAlignmentCmd = 28,
        IPEChangeCaseCmd = 29,
        IPEReplaceContentsCmd = 30,
        IPEInsertMTextCmd = 31,
        IPEToggleDimPrimaryCmd = 32,
        IPEToggleDimAlternateCmd = 33,
        IPEToggleDimUnderlineCmd = 34,
        IPEToggleDimParenthesesCmd = 35,
        IPETweakDimensionCmd = 36,
        IPESetCustomStringCmd = 37,
        IPEInsertCustomStringCmd = 38,
        IPERemoveCustomStringCmd = 39,
        IPEHandleColumnsCmd = 40,
        IPEHandleJustificationCmd = 41,
        IPEHandleLineSpacingCmd = 42,
        IPEHandleSymbolCmd = 43,
        IPEHandleNumberingCmd = 44,
        IPEHandleOptionsCmd = 45,
        IPESetLayerCmd = 46,
    }

    public enum IPEControlIconType
    {
        IPEBoldButtonIcon = 0,
        IPEItalicButtonIcon = 1,
        IPEOverlineButtonIcon = 2,
        IPEUnderlineButtonIcon = 3,
        IPEObliqueAngleSpinnerIcon = 4
    }

    /// <summary>
    /// ExitQuit is 0, so default(IPEExitType) is quit; the four ExitSaveAndGo values have the same
    /// directions as the TableGo flags in IPETableFlags.
    /// </summary>
    public enum IPEExitType
    {
        ExitQuit = 0,
        ExitSave = 1,
        ExitSaveAndGoRight = 2,
        ExitSaveAndGoLeft = 3,
        ExitSaveAndGoBelow = 4,
        ExitSaveAndGoAbove = 5,
    }

    public enum IPELineSpacingCommandType
    {
        IPEMultiLineSpaceCommand = 0,
        IPEMoreLineSpaceCommand = 1,
        IPEClearLineSpaceCommand = 2
    }

    /// <summary>
    /// Members after LineSpacingDefault take 1, 2 and 3 from their order, so NumLineSpacingStyles
    /// is 4, the count of real styles, which makes it usable as a loop bound or array size.
    /// </summary>
    public enum IPELineSpacingStyle
    {
        LineSpacingDefault = 0,
        LineSpacingExactly,
        LineSpacingAtLeast,
        LineSpacingMultiple,
        NumLineSpacingStyles
    }

    /// <summary>
    /// Values 0 to 9 come from order alone, so inserting a member shifts the value of every member
    /// after it.
    /// </summary>
    public enum IPENumberingCommandType
    {
        IPENumberingOffCommand = 0,
        IPENumberingBulletCommand,
        IPENumberingLetterLowCaseCommand,
        IPENumberingLetterUpperCaseCommand,
        IPENumberingNumberedCommand,
        IPENumberingRestartCommand,
        IPENumberingContinueCommand,
        IPENumberingAutoListCommand,
        IPENumberingTabOnlyDelimiterCommand,
        IPENumberingEnabledCommand
    }

    /// <summary>
    /// NumberingNumTypes is 5, the count of the types 0 to 4 before it.
    /// </summary>
    public enum IPENumberingType
    {
        NumberingOff = 0,
        NumberingBullet = 1,
        NumberingNumber = 2,
        NumberingLetterLower = 3,
        NumberingLetterUpper = 4,
        NumberingNumTypes = 5
    }

    /// <summary>
    /// Values 0 to 32 come from order alone, so inserting or removing a member changes the integer
    /// of every later command.
    /// </summary>
    public enum IPEOptionsCommandType
    {
        IPEInsertFieldCommand = 0,
        IPEEditFieldCommand,
        IPEUpdateFieldCommand,
        IPEConvertFieldCommand,
        IPEImportTextCommand,
        IPEConvertCustomCommand,
        IPEStackCommand,
        IPEUnstackCommand,
        IPEStackPropertyCommand,
        IPEOpaqueBackgroundCommand,
        IPEParagraphCommand,
        IPEFindReplaceCommand,
        IPEUpperCaseCommand,
        IPELowerCaseCommand,
        IPEAutoCAPSCommand,
        IPECombineParagraphsCommand,
        IPERemoveCharaterFormattingCommand,
        IPERemoveParagraphFormattingCommand,
        IPERemoveAllFormattingCommand,
        IPEBackgroundMaskCommand,
        IPEWYSIWYGCommand,
        IPEShowToolbarCommand,
        IPEShowOptionsCommand,
        IPEShowRulerCommand,
        IPEShowRibbonCommand,
        IPECheckSpellingCommand,
        IPECheckSpellingSettingsCommand,
        IPEDictionariesCommand,
        IPETextHeightlightColorCommand,
        IPENewFeaturesCommand,
        IPEHelpCommand,
        IPEParagraphAlignCommand,
        IPECharaterSetCommand
    }

    /// <summary>
    /// NumAlignmentTypes is 6, the count of the alignments 0 to 5 before it.
    /// </summary>
    public enum IPEParagraphAlignmentType
    {
        AlignmentDefault = 0,
        AlignmentLeft = 1,
        AlignmentCenter = 2,
        AlignmentRight = 3,
        AlignmentJustify = 4,
        AlignmentDistribute = 5,
        NumAlignmentTypes = 6,
    }

    /// <summary>
    /// Each paragraph attribute has its own bit from 0x0001 to 0x0080; for example, LeftIndentFlag
    /// | AlignmentFlag is 0x0042.
    /// </summary>
    public enum IPEParagraphFlags
    {
        FirstIndentFlag = 0x0001,
        LeftIndentFlag = 0x0002,
        RightIndentFlag = 0x0004,
        SpaceBeforeFlag = 0x0008,
        SpaceAfterFlag = 0x0010,
        LineSpacingFlag = 0x0020,
        AlignmentFlag = 0x0040,
        NumberingFlag = 0x0080
    }

    public enum IPESymbolCommandType
    {
        IPEStandardSymbolCommand = 0,
        IPECustomSymbolCommand
    }

    /// <summary>
    /// Bits 0x0040 and 0x0080 are not assigned; TableFlipFlag starts the upper group at 0x0100.
    /// </summary>
    public enum IPETableFlags
    {
        TableSubsequentCellFlag = 0x0001,
        StartInOpaqueBackground = 0x0002,
        TableGoRightFlag = 0x0004,
        TableGoLeftFlag = 0x0008,
        TableGoBelowFlag = 0x0010,
        TableGoAboveFlag = 0x0020,
        TableFlipFlag = 0x0100,
        DisableAutoStackFlag = 0x0200,
        SelectAllFlag = 0x0400,
        CursorAtEndFlag = 0x0800,
        kForceNoUIWhenScript = 0x1000 // hide IPE UI when run script file
    }

    /// <summary>
    /// TableItemInvalid is 0, so a default TableItem reads as invalid.
    /// </summary>
    public enum TableItem
    {
        TableItemInvalid = 0,
        TableItemCell = 1,
        TableItemRow = 2,
        TableItemColumn = 3
    }

    /// <summary>
    /// Defines the delegate used to pass a request to test the
    /// MText Editor.
    /// </summary>
    /// <param name="sender">
    /// The source of the event.
    /// </param>
    /// <param name="e">
    /// The <see cref="EvnoTec.ZaldeLix.Internal.IPETestingEventArgs"/> instance containing the event data.
    /// </param>
    public delegate void IPETestingHandler(object sender, IPETestingEventArgs e);

    /// <summary>
    /// Defines the delegate used to request an update of the MText Editor UI.
    /// </summary>
    /// <param name="sender">
    /// The source of the event.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void UpdateUIEventHandler(object sender, IPEUpdateUIEventArgs e);
}

using System;
using System.Linq;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    // Summary:
    //     Specifies which symbol will appear at the attachment point of an annotative object.
    public enum AttachmentPointType
    {
        // Summary:
        //     Attachment point for each text line is placed at top left of the text.
        kTopLeft = 1,
        //
        // Summary:
        //     Attachment point for each text line is placed at top center of the text.
        kTopCenter = 2,
        //
        // Summary:
        //     Attachment point for each text line is placed at top right of the text.
        kTopRight = 3,
        //
        // Summary:
        //     Attachment point for each text line is placed at middle left of the text.
        kMiddleLeft = 4,
        //
        // Summary:
        //     Attachment point for each text line is placed at middle center of the text.
        kMiddleCenter = 5,
        //
        // Summary:
        //     Attachment point for each text line is placed at middle right of the text.
        kMiddleRight = 6,
        //
        // Summary:
        //     Attachment point for each text line is placed at bottom left of the text.
        kBottomLeft = 7,
        //
        // Summary:
        //     Attachment point for each text line is placed at bottom center of the text.
        kBottomCenter = 8,
        //
        // Summary:
        //     Attachment point for each text line is placed at bottom right of the text.
        kBottomRight = 9,
        //
        // Summary:
        //     Attachment point for each text line is placed at baseline left of the text.
        kBaseLeft = 10,
        //
        // Summary:
        //     Attachment point for each text line is placed at baseline center of the text.
        kBaseCenter = 11,
        //
        // Summary:
        //     Attachment point for each text line is placed at baseline right of the text.
        kBaseRight = 12,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the baseline
        //     aligned with the end of the leader line (these are regular paragraphs joined in
        //     one mtext).
        kBaseAlign = 13,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the bottom
        //     aligned with the end of the leader line (these are regular paragraphs joined in
        //     one mtext).
        kBottomAlign = 14,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the middle
        //     aligned with the end of the leader line (these are regular paragraphs joined in
        //     one mtext).
        kMiddleAlign = 15,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the top aligned
        //     with the end of the leader line (these are regular paragraphs joined in one mtext).
        kTopAlign = 16,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the baseline
        //     of the first paragraph in the mtext (these are regular paragraphs joined in one
        //     mtext).
        kBaseFit = 17,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the bottom
        //     of the first paragraph in the mtext (these are regular paragraphs joined in one
        //     mtext).
        kBottomFit = 18,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the middle
        //     of the first paragraph in the mtext (these are regular paragraphs joined in one
        //     mtext).
        kMiddleFit = 19,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the top of
        //     the first paragraph in the mtext (these are regular paragraphs joined in one mtext).
        kTopFit = 20,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the baseline
        //     of the middle paragraph in the mtext (these are regular paragraphs joined in one
        //     mtext).
        kBaseMid = 21,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the bottom
        //     of the middle paragraph in the mtext (these are regular paragraphs joined in one
        //     mtext).
        kBottomMid = 22,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the middle
        //     of the middle paragraph in the mtext (these are regular paragraphs joined in one
        //     mtext).
        kMiddleMid = 23,
        //
        // Summary:
        //     Attachment point for multi-text inside a multi-leader is placed at the top of
        //     the middle paragraph in the mtext (these are regular paragraphs joined in one mtext).
        kTopMid = 24
    }

    // Summary:
    //     Specifies the type of command to be matched as user is typing input.
    [Flags]
    public enum AutoCorrectType
    {
        // Summary:
        //     Command is a system variable.
        CommandSysvar = 0x00,
        //
        // Summary:
        //     Command is an internal command.
        InternalCommand = 0x01
    }

    // Summary:
    //     Specifies the type of command line completion.
    [Flags]
    public enum CommandCompletionType
    {
        // Summary:
        //     Command type.
        Command = 0x01,
        //
        // Summary:
        //     Keyword type.
        Keyword = 0x02,
        //
        // Summary:
        //     File type.
        File = 0x04
    }
    /// <summary>
    /// Numbered and lettered styles come as half and full pairs at consecutive values (1 and 2, 3
    /// and 4, 5 and 6). The Chinese styles 7 and 8 have no such pair. Values are explicit, so
    /// reordering members leaves them unchanged.
    /// </summary>
    public enum EditNumberingCategory
    {
        // Summary:
        //     Bulleted.
        eBulleted = 0,
        //
        // Summary:
        //     Numbered value = 1 to 10 or halfwidth.
        eNumberedHalf = 1,
        //
        // Summary:
        //     Numbered value = 1 to 10 or fullwidth.
        eNumberedFull = 2,
        //
        // Summary:
        //     Uppercase Lettered value = A to J or halfwidth.
        eUppercaseLetteredHalf = 3,
        //
        // Summary:
        //     Uppercase lettered value = A to J or full.
        eUppercaseLetteredFull = 4,
        //
        // Summary:
        //     Lowercase Lettered value = a to j or half.
        eLowercaseLetteredHalf = 5,
        //
        // Summary:
        //     Lowercase Lettered value = a to j or full.
        eLowercaseLetteredFull = 6,
        //
        // Summary:
        //     Chinese uppercase.
        eUppercaseChinese = 7,
        //
        // Summary:
        //     Chinese lowercase.
        eLowercaseChinese = 8
    }

    // Summary:
    //     Defines the state of navstable.
    [Flags]
    public enum NavStatus
    {
        // Summary:
        //     Defined as none state.
        None = 0x00,
        //
        // Summary:
        //     Defined as paused state.
        Paused = 0x01,
        //
        // Summary:
        //     Defined as recording state.
        Recording = 0x02,
        //
        // Summary:
        //     Defined as default(no paused, recording nor vista view status button click) state.
        Default = 0x04
    }

    // Summary:
    //     Specifies pointcloud's boundary mode
    public enum PointCloudBoundary
    {
        eInvalid = -1, //Invalid value. No action happens.
        eNoBoundary   = 0,  //Hide boundaries
        eOnlyWhenSelected = 1, //Show boundaries when the point cloud is selected
        eAlways = 2 //Show boundaries always.
    };

    // Summary:
    //     Specifies known formats for table cell data.
    public enum TableCellDataFormat
    {
		/// <summary>
		/// Not valide value.
		/// </summary>
		eNone = -1,
        // Summary:
        //     Angle format.
        eAngle = 0,
        //
        // Summary:
        //     Currency format.
        eCurrency = 1,
        //
        // Summary:
        //     Date format.
        eData = 2,
        //
        // Summary:
        //     Reconstructed from value format.
        eDecimal = 3,
        //
        // Summary:
        //     Reconstructed from value format.
        eGeneral = 4,
        //
        // Summary:
        //     Reconstructed from value format.
        ePercentage = 5,
        //
        // Summary:
        //     Reconstructed from text stored in data object.
        ePoint = 6,
        //
        // Summary:
        //     Reconstructed from text stored in data object.
        eText = 7,
        //
        // Summary:
        //     Reconstructed from value format.
        eWhole = 8
    }

    // Summary:
    //     Specifies transparency modes.
    public enum TransparencyMethod
    {
        // Summary:
        //     Apply transparency by layer.
        ByLayer = 0,
        //
        // Summary:
        //     Apply transparency by block.
        ByBlock = 1,
        //
        // Summary:
        //     Apply transparency by alpha.
        ByAlpha = 2,
        //
        // Summary:
        //     Error value.
        ErrorValue = 3
    }
}

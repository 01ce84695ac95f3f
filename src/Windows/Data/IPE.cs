using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data
{
public interface IResourceCreator
{
    /// <summary>
    /// isManagedRes is marshalled as one byte.
    /// </summary>
    IResource CreateResourceLibrary(String sFileName, 
        [MarshalAs(UnmanagedType.U1)]bool isManagedRes, String sNamespace);

    IResource ResourceLibrary { get; }

    string getResourceString(String sID);
    /// <summary>
    /// The size uses System.Drawing.Size even in WPF code. The result is object, so callers cast it
    /// to the image type they expect.
    /// </summary>
    object getResourceIcon(String sID, 
        System.Drawing.Size sSize);
    object getResourceBitmap(String sID, 
        System.Drawing.Size sSize);
    }

/// <summary>
/// These getters match those of IResourceCreator, so an implementation can forward to
/// ResourceLibrary.
/// </summary>
public interface IResource
{
    string ResourceFile { get; }
    string ResourceFullFile { get; }
    string getResourceString(String sID);
    object getResourceIcon(String sID,
        System.Drawing.Size sSize);
    object getResourceBitmap(String sID,
        System.Drawing.Size sSize);
}

// Summary:
//     Specifies how text is justified within the bounding box of an mtext entity.
public enum IPEParagraphAlignmentType
{
    // Summary:
    //     Default Alignment is the same left, which gets subdivided according to the paragraph
    //     direction.
    AlignmentDefault = 0,
    //
    // Summary:
    //     The text is left aligned within the bounding box.
    AlignmentLeft = 1,
    //
    // Summary:
    //     The text is center aligned within the bounding box.
    AlignmentCenter = 2,
    //
    // Summary:
    //     The text is right aligned within the bounding box.
    AlignmentRight = 3,
    //
    // Summary:
    //     The text is justified aligned within the bounding box.
    AlignmentJustify = 4,
    //
    // Summary:
    //     The text is distributed aligned within the bounding box.
    AlignmentDistribute = 5,
    //
    // Summary:
    //     Represents the total number of alignment constants (plus this one).
    NumAlignmentTypes = 6
}

// Summary:
//     Specifies how the multtiple line text is attached with other entities.
public enum IPEFlowAlignmentType
{
    // Summary:
    //     The multiple line text will be attach with the base of other entities.
    FlowBase = 0,
    //
    // Summary:
    //     The multiple line text will be attach with the center of other entities.
    FlowCenter = 1,
    //
    // Summary:
    //     The multiple line text will be attach with the head of other entities.
    FlowTop = 2
}

// Summary:
//     Specifies numbering option available in multline text.
public enum IPENumberingType
{
    // Summary:
    //     Non-numbered paragraph.
    NumberingOff = 0,
    //
    // Summary:
    //     Bulleted list.
    NumberingBullet = 1,
    //
    // Summary:
    //     Numbered list.
    NumberingNumber = 2,
    //
    // Summary:
    //     Lowercase letter list.
    NumberingLetterLower = 3,
    //
    // Summary:
    //     Uppercase letter list.
    NumberingLetterUpper = 4,
    //
    // Summary:
    //     Customlist option.
    NumberingLettered = 5
}

// Summary:
//     Specifies whether to enable dynanmic column feature.
public enum IPEColumnType
{
    // Summary:
    //     No formatted columns.
    kNoColumns = 0,
    //
    // Summary:
    //     Use static columns.
    kStaticColumns = 1,
    //
    // Summary:
    //     Use dynamic columns.
    kDynamicColumns = 2
}

// Summary:
//     Specifies dynamic column setting: enabling manual height option.
public enum IPEDynamicColumnType
{
    // Summary:
    //     Disables manual height setting, height values will be automatically calculated.
    DynamicAutoHeight = 0,
    //
    // Summary:
    //     Enables manual height setting, and the heights values used are bound by the calculated
    //     min and max values.
    DynamicManualHeight = 1
}

// Summary:
//     Specifies number of static columns selected.
public enum IPEStaticColumnType
{
    // Summary:
    //     1.
    OneColumn = 1,
    //
    // Summary:
    //     2.
    TwoColumns = 2,
    //
    // Summary:
    //     3.
    ThreeColumns = 3,
    //
    // Summary:
    //     4.
    FourColumns = 4,
    //
    // Summary:
    //     5.
    FiveColumns = 5,
    //
    // Summary:
    //     6.
    SixColumns = 6
}

// Summary:
//     Specifies editor settings that can save as sysvar.
public enum IPEEditorSettings
{
    // Summary:
    //     Always display wysi wyg text.
    AlwaysDisplayWysiwyg = 0,
    //
    // Summary:
    //     Show toolbar.
    ShowToolbar = 1,
    //
    // Summary:
    //     Show ruler.
    ShowRuler = 2,
    //
    // Summary:
    //     Always display opaque background.
    OpaqueBackground = 3,
    //
    // Summary:
    //     Check user entered text spell.
    CheckSpelling = 4
}
}

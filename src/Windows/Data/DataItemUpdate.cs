using System.Collections.Generic;

using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The item is passed by ref, so the callee may replace the caller's variable as well as return
    /// a list.
    /// </summary>
    public delegate List<NewDataItem> UpdataCurList(ref NewDataItem item);

    // Summary:
    //     Update type.
    public enum UpdateFlags
    {
        // Summary:
        //     None.
        None = 0,
        //
        // Summary:
        //     Layer table updated.
        LayerTableUpdate = 1,
        //
        // Summary:
        //     Linetype table updated.
        LineTypeTableUpdate = 2,
        //
        // Summary:
        //     Textstyle table updated.
        TextStyleTableUpdate = 4,
        //
        // Summary:
        //     Dimstype table updated.
        DimStyleTableUpdate = 8,
        //
        // Summary:
        //     UCS table updated.
        UCSTableUpdate = 0x10,
        //
        // Summary:
        //     View table updated.
        ViewTableUpdate = 0x20,
        //
        // Summary:
        //     Picksfirst object(s) modified.
        kObjectInPickfirstModified = 0x40,
        //
        // Summary:
        //     Table style changed.
        TableStyleInfoUpdate = 0x80,
        //
        // Summary:
        //     Mleader style changed.
        MLeaderStyleInfoUpdate = 0x0100,
        //
        // Summary:
        //     Sysvar changed.
        kSysVarChanged = 0x200,
        //
        // Summary:
        //     Selection changed.
        kSelectionChanged = 0x0400,
        //
        // Summary:
        //     Current layer column.
        CurLayerModified = 0x0800,
        //
        // Summary:
        //     Viewporttablerecord has changed.
        ViewportTableRecordUpdate = 0x1000,
        //
        // Summary:
        //     Viewport has changed.
        ViewportUpdate = 0x2000,
        //
        // Summary:
        //     Visual style changed.
        VisualStyle_Update = 0x10000,
        //
        // Summary:
        //     Plot style changed.
        PlotStyle_Update = 0x20000,
        //
        // Summary:
        //     XRecord modified.
        XRecordModified = 0x040000,
        //
        // Summary:
        //     Activatecc signal.
        ActiveAllCC = -2147483648
    }
}

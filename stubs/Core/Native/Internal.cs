// Stand-ins for the native structs the layer's internal helpers point at: MFC windows, fonts and
// bitmaps, the group control, the in-place text editor's states, the system-variable monitors, the
// calculator's units and globals, and the other native objects that are held only by pointer.
using System;

public struct ZcBlockLibrary { }
public struct ZcDbDatabase { }
public struct ZcBlockPreviewInfo { }
public struct ZcApCommandPiper { }
public struct ZcVisualStyleSet { }
public struct CZcTableStylePreviewStatic { }
public struct MyCmdThroatReactor { }
public struct ZcCalGlobalVar { }
public struct CFont { }
public struct CBitmap { }
public struct IPECharState { }
public struct IPEDimState { }
public struct IPEParaState { }
public struct IPESettings { }
public struct IPEState { }
public struct IZcMonitoredSysvar { }
public struct IZcMonitoredSysvarValue { }
public struct IZcSysvarMonitorExtend { }
public struct IZcSysvarMonitorIterator { }
public struct IZcSysvarMonitorIteratorExtend { }

/// <summary>
/// The calculator's compound unit; the layer uses only its distance base unit types.
/// </summary>
public struct ZcCalCompoundUnit
{
    public enum DistanceBaseUnitType
    {
        zcCalDistanceInch = 0,
        zcCalDistanceFoot = 1,
        zcCalDistanceYard = 2,
        zcCalDistanceMile = 3,
        zcCalDistanceMillimeter = 4,
        zcCalDistanceCentimeter = 5,
        zcCalDistanceMeter = 6,
        zcCalDistanceKilometer = 7
    }
}

/// <summary>
/// The native group control of the layer's GroupControl, and its MFC control.
/// </summary>
public struct ZcMgGroupControl
{
    private IntPtr m_state;
}

public struct CZdUiGroupCtrl
{
    private IntPtr m_state;
}

/// <summary>
/// The native group control's state: which events it sends, whether it is active, and the height
/// it unfolds to.
/// </summary>
internal sealed class HostGroupControl
{
    public int Events;
    public bool Active;
    public int RestoreHeight;
}

/// <summary>
/// The host's functions on a native group control; a null control is left alone.
/// </summary>
internal static unsafe class ZdUiGroupControl
{
    private static HostGroupControl State(void* control)
    {
        return control == null ? null : NativeHeap.State(*(IntPtr*)control) as HostGroupControl;
    }

    public static void FireEvents(ZcMgGroupControl* control, int events)
    {
        HostGroupControl state = State(control);
        if (state != null)
        {
            state.Events = events;
        }
    }

    public static void SetActive(CZdUiGroupCtrl* control, bool active)
    {
        HostGroupControl state = State(control);
        if (state != null)
        {
            state.Active = active;
        }
    }

    public static void SetRestoreHeight(ZcMgGroupControl* control, int height)
    {
        HostGroupControl state = State(control);
        if (state != null)
        {
            state.RestoreHeight = height;
        }
    }
}

// Stand-ins for the native structs of the ribbon's data layer: the runtime class (isKindOf), the
// data items and observable collections of the host's data layer, the system-variable binding
// (read and written through a resbuf), the reserved names of the database, the command line's
// input buffer and items, and the native ribbon-update helper and its database reactor.
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

/// <summary>
/// A runtime class: the pointer is an RXClass's unmanaged object.
/// </summary>
public unsafe struct ZcRxClass
{
    private IntPtr m_state;

    private static RXClass Find(ZcRxClass* pointer)
    {
        foreach (RXClass rxClass in RXClass.All().Values)
        {
            if (rxClass.UnmanagedObject == (IntPtr)pointer)
                return rxClass;
        }
        return null;
    }

    public bool isKindOf(ZcRxClass* other)
    {
        fixed (ZcRxClass* self = &this)
        {
            RXClass mine = Find(self);
            RXClass theirs = Find(other);
            return mine != null && theirs != null && mine.IsDerivedFrom(theirs);
        }
    }
}

/// <summary>
/// A data item of the host's data layer: its state is the ObjectId it stands for.
/// </summary>
public unsafe struct ZcDiDynamicObject
{
    private IntPtr m_state;

    internal static ZcDiDynamicObject* For(ObjectId id)
    {
        return (ZcDiDynamicObject*)NativeHeap.Alloc(id, (ulong)sizeof(ZcDiDynamicObject));
    }

    internal static ObjectId ObjectIdOf(ZcDiDynamicObject* item)
    {
        object state = NativeHeap.State(item->m_state);
        return state is ObjectId ? (ObjectId)state : ObjectId.Null;
    }
}

public struct ZcDiObservableCollection { }
public struct ZcDiObservableEnumCollection { }
public struct ZcApInputBuffer { }
public struct ZcApCommandLineItem { }
namespace EvnoTec.ZaldeLix.Windows.Data
{
    public struct RibbonUpdata { }
    public struct RibbonUpdataDbReactor { }
}

/// <summary>
/// The binding of one system variable: Name, its range and whether it applies now; the value is
/// read and written through a resbuf on the host's variables.
/// </summary>
public struct ZcDiSysVar
{
    private const int RTNORM = 5100;
    private const int RTERROR = -5001;

    public string Name { get; set; }

    public double Maximum
    {
        get { return double.MaxValue; }
    }

    public double Minimum
    {
        get { return double.MinValue; }
    }

    /// <summary>
    /// 1 when the host has the variable, else 0.
    /// </summary>
    public double IsActive
    {
        get
        {
            object value;
            return Name != null && HostSystemVariables.TryGet(Name, out value) ? 1.0 : 0.0;
        }
    }

    public static unsafe int getValue(ZcDiSysVar var, resbuf* result)
    {
        object value;
        if (var.Name == null || !HostSystemVariables.TryGet(var.Name, out value) || value == null)
            return RTERROR;
        resbuf.Values(result)[0] = new TypedValue(TypeCodeOf(value), value);
        return RTNORM;
    }

    public static unsafe int setValue(ZcDiSysVar var, resbuf* value, bool notify)
    {
        TypedValue typed = resbuf.Values(value)[0];
        return var.Name != null && HostSystemVariables.Set(var.Name, typed.Value) ? RTNORM : RTERROR;
    }

    internal static int TypeCodeOf(object value)
    {
        if (value is short) return 5003;
        if (value is int) return 5010;
        if (value is double) return 5001;
        if (value is string) return 5005;
        return 5019;
    }
}

/// <summary>
/// The database's reserved names.
/// </summary>
public static unsafe class ZcDb
{
    public enum reservedStringEnumType
    {
        kReservedStringByLayer = 0,
        kReservedStringByBlock = 1,
        kReservedStringNone = 2,
        kReservedStringContinuous = 3,
        kReservedStringStandard = 4,
        kReservedStringNormal = 5,
        kReservedStringDefPoints = 6,
        kReservedStringDefault = 7,
        kReservedStringMissing = 8,
        kReservedStringByColor = 9,
        kReservedStringModel = 10,
        kReservedStringGlobal = 11,
        kReservedStringVS2DWireframe = 12,
        kReservedStringVS3DWireframe = 13,
        kReservedStringVS3DHidden = 14,
        kReservedStringVSRealistic = 15,
        kReservedStringVSConceptual = 16,
    }

    private static readonly string[] s_names =
    {
        "ByLayer", "ByBlock", "None", "Continuous", "Standard", "Normal", "Defpoints", "Default", "Missing",
        "ByColor", "Model", "Global", "2dWireframe", "Wireframe", "Hidden", "Realistic", "Conceptual"
    };

    public static char* zcdbGetReservedString(reservedStringEnumType type, bool localized)
    {
        return (char*)Marshal.StringToHGlobalUni(s_names[(int)type]).ToPointer();
    }
}

// Stand-ins for the native structs of the host's plotting services (plot engine, plot info, page
// info, device configurations, the DSD publish-job description and its entries), and for the
// layer's native plot reactor, which passes the host's plot notifications to the layer's callbacks
// in Module1Impl.cs (eft, efu…ega), which raise them on PlotReactorManager.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.PlottingServices;

public struct ZcPlPlotEngine { }
public struct ZcPlPlotProgressDialog { }
public struct ZcPlPlotLogger { }
public struct ZcPlPlotConfig { }
public struct ZcPlObject { }
public struct ZcPlPlotReactor { }

/// <summary>
/// The plot progress object. Its cancel statuses keep the managed enums' values, because the
/// layer casts between them directly.
/// </summary>
public struct ZcPlPlotProgress
{
    public enum SheetCancelStatus
    {
        kSheetContinue = 0,
        kSheetCanceledByCancelButton = 1,
        kSheetCanceledByCancelAllButton = 2,
        kSheetCanceledByCaller = 3,
        kSheetCancelStatusCount = 4
    }

    public enum PlotCancelStatus
    {
        kPlotContinue = 0,
        kPlotCanceledByCaller = 1,
        kPlotCanceledByCancelAllButton = 2,
        kPlotCancelStatusCount = 3
    }
}

/// <summary>
/// The native device kinds; PlotConfigInfo maps them to the managed DeviceType one by one.
/// </summary>
internal enum DeviceType
{
    kUninitialized = -1,
    kSystemPrinter = 0,
    kPC3File = 1,
    kOneOffConfig = 2
}

/// <summary>
/// The end-of-preview record: a plain 4-byte status the layer reads as a field.
/// </summary>
public struct ZCPL_PREVIEWENDPLOT
{
    public int iStatus;
}

/// <summary>
/// A string member of a native object: its characters are kept null-terminated in unmanaged
/// memory, since the host's getters hand out a pointer to them. Freed with the owning state.
/// </summary>
internal sealed unsafe class HostString
{
    private string m_value;
    private IntPtr m_chars;

    public HostString(string value)
    {
        Value = value;
    }

    public string Value
    {
        get { return m_value; }
        set
        {
            if (m_chars != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_chars);
            }
            m_value = value ?? string.Empty;
            m_chars = Marshal.StringToHGlobalUni(m_value);
        }
    }

    public char* Chars
    {
        get { return (char*)m_chars; }
    }

    ~HostString()
    {
        Marshal.FreeHGlobal(m_chars);
    }
}

/// <summary>
/// The host's array of native objects (ZcArray): the element block comes first, as the layer walks
/// it from the first pointer at a fixed stride, then the allocated and used lengths. Each element
/// is a native object whose first field holds its state handle.
/// </summary>
internal static unsafe class HostNativeArray
{
    private struct Layout
    {
        public byte* Elements;
        public int PhysicalLength;
        public int LogicalLength;
    }

    public static int Length(void* array)
    {
        return ((Layout*)array)->LogicalLength;
    }

    /// <summary>
    /// The states of the elements, in order.
    /// </summary>
    public static List<object> States(void* array, int stride)
    {
        Layout* layout = (Layout*)array;
        List<object> states = new List<object>(layout->LogicalLength);
        for (int i = 0; i < layout->LogicalLength; i++)
        {
            states.Add(NativeHeap.State(*(IntPtr*)(layout->Elements + (long)i * stride)));
        }
        return states;
    }

    /// <summary>
    /// Replaces the elements by new ones holding the given states.
    /// </summary>
    public static void Set(void* array, IList<object> states, int stride)
    {
        Destroy(array, stride);
        Layout* layout = (Layout*)array;
        if (states.Count > 0)
        {
            layout->Elements = (byte*)NativeMethods.@new((ulong)(states.Count * stride));
            for (int i = 0; i < states.Count; i++)
            {
                NativeHeap.Construct(layout->Elements + (long)i * stride, states[i]);
            }
        }
        layout->PhysicalLength = states.Count;
        layout->LogicalLength = states.Count;
    }

    /// <summary>
    /// Frees the elements and their block; the array is left empty.
    /// </summary>
    public static void Destroy(void* array, int stride)
    {
        Layout* layout = (Layout*)array;
        if (layout->Elements != null)
        {
            for (int i = 0; i < layout->LogicalLength; i++)
            {
                IntPtr handle = *(IntPtr*)(layout->Elements + (long)i * stride);
                if (handle != IntPtr.Zero)
                {
                    GCHandle.FromIntPtr(handle).Free();
                }
            }
            Marshal.FreeHGlobal((IntPtr)layout->Elements);
        }
        layout->Elements = null;
        layout->PhysicalLength = 0;
        layout->LogicalLength = 0;
    }
}

/// <summary>
/// The state of a plot info: what the plot job plots (layout) and on which device.
/// </summary>
internal sealed class HostPlotInfo
{
    public string LayoutName { get; set; }
    public string DeviceName { get; set; }
}

public unsafe struct ZcPlPlotInfo
{
    private IntPtr m_state;

    internal HostPlotInfo Host { get { return (HostPlotInfo)NativeHeap.State(m_state); } }

    internal static ZcPlPlotInfo* Create(HostPlotInfo info)
    {
        return (ZcPlPlotInfo*)NativeHeap.Alloc(info, (ulong)sizeof(ZcPlPlotInfo));
    }
}

/// <summary>
/// The state of a page info: the counts of what the plotted page holds.
/// </summary>
internal sealed class HostPlotPageInfo
{
    public int EntityCount { get; set; }
    public int RasterCount { get; set; }
    public int OleObjectCount { get; set; }
    public int GradientCount { get; set; }
    public int ShadedViewportType { get; set; }
}

public unsafe struct ZcPlPlotPageInfo
{
    private IntPtr m_state;

    internal HostPlotPageInfo Host { get { return (HostPlotPageInfo)NativeHeap.State(m_state); } }

    internal static ZcPlPlotPageInfo* Create(HostPlotPageInfo info)
    {
        return (ZcPlPlotPageInfo*)NativeHeap.Alloc(info, (ulong)sizeof(ZcPlPlotPageInfo));
    }
}

/// <summary>
/// The state of a device configuration entry.
/// </summary>
internal sealed class HostPlotConfigInfo
{
    public HostString DeviceName = new HostString(null);
    public HostString FullPath = new HostString(null);
    public DeviceType DeviceType = DeviceType.kUninitialized;

    public HostPlotConfigInfo Clone()
    {
        HostPlotConfigInfo copy = new HostPlotConfigInfo();
        copy.DeviceName.Value = DeviceName.Value;
        copy.FullPath.Value = FullPath.Value;
        copy.DeviceType = DeviceType;
        return copy;
    }
}

/// <summary>
/// A device configuration entry; 16 bytes, the stride of the configuration array.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public unsafe struct ZcPlPlotConfigInfo
{
    private IntPtr m_state;

    internal HostPlotConfigInfo Host { get { return (HostPlotConfigInfo)NativeHeap.State(m_state); } }
}

/// <summary>
/// The array of device configuration entries (16 bytes each behind the first pointer).
/// </summary>
public unsafe struct ZcPlPlotConfigInfoArray
{
    private ZcPlPlotConfigInfo* m_entries;
    private int m_physicalLength;
    private int m_logicalLength;

    public int length()
    {
        fixed (ZcPlPlotConfigInfoArray* self = &this)
        {
            return HostNativeArray.Length(self);
        }
    }

    internal static ZcPlPlotConfigInfoArray* Create(IList<HostPlotConfigInfo> entries)
    {
        ZcPlPlotConfigInfoArray* array = (ZcPlPlotConfigInfoArray*)NativeMethods.@new((ulong)sizeof(ZcPlPlotConfigInfoArray));
        HostNativeArray.Set(array, new List<object>(entries), sizeof(ZcPlPlotConfigInfo));
        return array;
    }
}

/// <summary>
/// The host's plot reactor manager, through which plot reactors are registered.
/// </summary>
public unsafe struct ZcPlPlotReactorMgr
{
    private IntPtr m_state;

    private HostPlotManager Host { get { return (HostPlotManager)NativeHeap.State(m_state); } }

    public void addReactor(ZcPlPlotReactor* reactor)
    {
        Host.AddReactor((HostPlotReactor)NativeHeap.State(*(IntPtr*)reactor));
    }

    public void removeReactor(ZcPlPlotReactor* reactor)
    {
        Host.RemoveReactor((HostPlotReactor)NativeHeap.State(*(IntPtr*)reactor));
    }
}

/// <summary>
/// The native plot reactor's notifications; the base does nothing, as the native base class.
/// </summary>
internal class HostPlotReactor
{
    public virtual unsafe void BeginPlot(ZcPlPlotProgress* progress, PlotType type) { }
    public virtual unsafe void BeginDocument(ZcPlPlotInfo* plotInfo, string documentName, int copies, bool plotToFile, string fileName) { }
    public virtual unsafe void BeginPage(ZcPlPlotPageInfo* pageInfo, ZcPlPlotInfo* plotInfo, bool lastPage) { }
    public virtual void EndPage(ZcPlPlotProgress.SheetCancelStatus status) { }
    public virtual void EndDocument(ZcPlPlotProgress.PlotCancelStatus status) { }
    public virtual void EndPlot(ZcPlPlotProgress.PlotCancelStatus status) { }
    public virtual void PlotCancelled() { }
    public virtual void PageCancelled() { }
}

/// <summary>
/// The layer's plot reactor: it passes each notification to the layer's callbacks in Module1Impl.cs
/// (eft, efu…ega), which raise them on PlotReactorManager.
/// </summary>
internal sealed unsafe class LayerPlotReactor : HostPlotReactor
{
    private readonly UnmanagedPlotReactor* m_native;

    public LayerPlotReactor(UnmanagedPlotReactor* native)
    {
        m_native = native;
    }

    public override void BeginPlot(ZcPlPlotProgress* progress, PlotType type) { Module1.eft(m_native, progress, type); }

    public override void BeginDocument(ZcPlPlotInfo* plotInfo, string documentName, int copies, bool plotToFile, string fileName)
    {
        fixed (char* name = documentName, file = fileName)
        {
            Module1.efu(m_native, plotInfo, name, copies, plotToFile, file);
        }
    }

    public override void BeginPage(ZcPlPlotPageInfo* pageInfo, ZcPlPlotInfo* plotInfo, bool lastPage) { Module1.efv(m_native, pageInfo, plotInfo, lastPage); }
    public override void EndPage(ZcPlPlotProgress.SheetCancelStatus status) { Module1.efw(m_native, status); }
    public override void EndDocument(ZcPlPlotProgress.PlotCancelStatus status) { Module1.efx(m_native, status); }
    public override void EndPlot(ZcPlPlotProgress.PlotCancelStatus status) { Module1.efy(m_native, status); }
    public override void PlotCancelled() { Module1.efz(m_native); }
    public override void PageCancelled() { Module1.ega(m_native); }
}

namespace EvnoTec.ZaldeLix.PlottingServices
{
    /// <summary>
    /// The layer's native plot reactor (a ZcPlPlotReactor); PlotReactorManager creates it for its
    /// first handler and registers it with the host.
    /// </summary>
    internal unsafe struct UnmanagedPlotReactor
    {
        private IntPtr m_state;

        public UnmanagedPlotReactor* Initialize()
        {
            fixed (UnmanagedPlotReactor* self = &this)
            {
                NativeHeap.Construct(self, new LayerPlotReactor(self));
                return self;
            }
        }
    }
}

/// <summary>
/// The state of one sheet of a publish job.
/// </summary>
internal sealed class HostDsdEntry
{
    public HostString DwgName = new HostString(null);
    public HostString Layout = new HostString(null);
    public HostString Title = new HostString(null);
    public HostString Nps = new HostString(null);
    public HostString NpsSourceDwg = new HostString(null);
    public HostString OriginalSheetPath = new HostString(null);
    public HostString TraceSession = new HostString(null);

    public void CopyFrom(HostDsdEntry other)
    {
        DwgName.Value = other.DwgName.Value;
        Layout.Value = other.Layout.Value;
        Title.Value = other.Title.Value;
        Nps.Value = other.Nps.Value;
        NpsSourceDwg.Value = other.NpsSourceDwg.Value;
        OriginalSheetPath.Value = other.OriginalSheetPath.Value;
        TraceSession.Value = other.TraceSession.Value;
    }

    public HostDsdEntry Clone()
    {
        HostDsdEntry copy = new HostDsdEntry();
        copy.CopyFrom(this);
        return copy;
    }
}

/// <summary>
/// The state of a publish-job description (DSD): its settings, its sheets and the private
/// sections that applications store in it.
/// </summary>
internal sealed class HostDsdData
{
    public EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDEntry.SheetType SheetType;
    public uint MajorVersion;
    public uint MinorVersion;
    public uint NoOfCopies = 1;
    public bool IsSheetSet;
    public bool IsHomogeneous;
    public bool PlotStampOn;
    public bool IncludeLayerInfo;
    public bool PromptForDwfName;
    public bool PwdProtectPublishedDwf;
    public bool PromptForPassword;
    public bool InitializeLayouts;
    public HostString ProjectPath = new HostString(null);
    public HostString DestinationName = new HostString(null);
    public HostString Password = new HostString(null);
    public HostString SheetSetName = new HostString(null);
    public HostString SelectionSetName = new HostString(null);
    public HostString CategoryName = new HostString(null);
    public HostString LogFilePath = new HostString(null);

    /// <summary>
    /// The folder that receives the files of a single-sheet job.
    /// </summary>
    public string OutputFolder = string.Empty;
    public List<HostDsdEntry> Entries = new List<HostDsdEntry>();

    /// <summary>
    /// Section name to its name/value pairs, in the order written.
    /// </summary>
    public Dictionary<string, List<KeyValuePair<string, string>>> PrivateSections = new Dictionary<string, List<KeyValuePair<string, string>>>();

    public void CopyFrom(HostDsdData other)
    {
        SheetType = other.SheetType;
        MajorVersion = other.MajorVersion;
        MinorVersion = other.MinorVersion;
        NoOfCopies = other.NoOfCopies;
        IsSheetSet = other.IsSheetSet;
        IsHomogeneous = other.IsHomogeneous;
        PlotStampOn = other.PlotStampOn;
        IncludeLayerInfo = other.IncludeLayerInfo;
        PromptForDwfName = other.PromptForDwfName;
        PwdProtectPublishedDwf = other.PwdProtectPublishedDwf;
        PromptForPassword = other.PromptForPassword;
        InitializeLayouts = other.InitializeLayouts;
        ProjectPath.Value = other.ProjectPath.Value;
        DestinationName.Value = other.DestinationName.Value;
        Password.Value = other.Password.Value;
        SheetSetName.Value = other.SheetSetName.Value;
        SelectionSetName.Value = other.SelectionSetName.Value;
        CategoryName.Value = other.CategoryName.Value;
        LogFilePath.Value = other.LogFilePath.Value;
        OutputFolder = other.OutputFolder;
        Entries = other.Entries.ConvertAll(e => e.Clone());
        PrivateSections = new Dictionary<string, List<KeyValuePair<string, string>>>();
        foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> section in other.PrivateSections)
        {
            PrivateSections.Add(section.Key, new List<KeyValuePair<string, string>>(section.Value));
        }
    }

    public HostDsdData Clone()
    {
        HostDsdData copy = new HostDsdData();
        copy.CopyFrom(this);
        return copy;
    }
}

/// <summary>
/// The sheets of a publish job (16-byte entries behind the first pointer).
/// </summary>
public unsafe struct ZcPlDSDEntries
{
    private EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDEntry* m_entries;
    private int m_physicalLength;
    private int m_logicalLength;

    public int length()
    {
        fixed (ZcPlDSDEntries* self = &this)
        {
            return HostNativeArray.Length(self);
        }
    }

    internal List<HostDsdEntry> Entries()
    {
        fixed (ZcPlDSDEntries* self = &this)
        {
            return HostNativeArray.States(self, 16).ConvertAll(s => (HostDsdEntry)s);
        }
    }

    /// <summary>
    /// Replaces the sheets by copies of the given ones.
    /// </summary>
    internal void SetEntries(IList<HostDsdEntry> entries)
    {
        List<object> copies = new List<object>();
        foreach (HostDsdEntry entry in entries)
        {
            copies.Add(entry.Clone());
        }
        fixed (ZcPlDSDEntries* self = &this)
        {
            HostNativeArray.Set(self, copies, 16);
        }
    }
}

namespace EvnoTec.ZaldeLix.Internal.PlottingServices
{
    /// <summary>
    /// A publish-job description; 16 bytes, as the layer allocates it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe struct ZcPlDSDData
    {
        private IntPtr m_state;

        internal HostDsdData Host { get { return (HostDsdData)NativeHeap.State(m_state); } }

        internal static ZcPlDSDData* Create(HostDsdData data)
        {
            return (ZcPlDSDData*)NativeHeap.Alloc(data, (ulong)sizeof(ZcPlDSDData));
        }
    }

    /// <summary>
    /// One sheet of a publish job; 16 bytes, the stride of the sheet array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal unsafe struct ZcPlDSDEntry
    {
        private IntPtr m_state;

        internal HostDsdEntry Host { get { return (HostDsdEntry)NativeHeap.State(m_state); } }

        internal static ZcPlDSDEntry* Create(HostDsdEntry entry)
        {
            return (ZcPlDSDEntry*)NativeHeap.Alloc(entry, (ulong)sizeof(ZcPlDSDEntry));
        }

        /// <summary>
        /// The output kinds of a publish job, with the managed SheetType's values.
        /// </summary>
        public enum SheetType
        {
            kSingleDWF = 0,
            kMultiDWF = 1,
            kOriginalDevice = 2,
            kSingleDWFx = 3,
            kMultiDWFx = 4,
            kSinglePDF = 5,
            kMultiPDF = 6
        }
    }
}

// Stand-ins for the host CAD's functions that the plotting services call through NativeMethods:
// the plot state, page and device information, and the DSD (publish-job description) objects.
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Internal.PlottingServices;

internal static unsafe partial class NativeMethods
{
    internal static int zcplProcessPlotState()
    {
        return HostPlotManager.Instance.ProcessPlotState;
    }

    internal static int zcplPlotPageInfo_EntityCount(ZcPlPlotPageInfo* pageInfo) { return pageInfo->Host.EntityCount; }
    internal static int zcplPlotPageInfo_RasterCount(ZcPlPlotPageInfo* pageInfo) { return pageInfo->Host.RasterCount; }
    internal static int zcplPlotPageInfo_OleObjectCount(ZcPlPlotPageInfo* pageInfo) { return pageInfo->Host.OleObjectCount; }
    internal static int zcplPlotPageInfo_GradientCount(ZcPlPlotPageInfo* pageInfo) { return pageInfo->Host.GradientCount; }
    internal static int zcplPlotPageInfo_ShadedViewportType(ZcPlPlotPageInfo* pageInfo) { return pageInfo->Host.ShadedViewportType; }

    /// <summary>
    /// operator new for plain native blocks: zeroed memory.
    /// </summary>
    internal static void* New(ulong size)
    {
        return @new(size);
    }

    /// <summary>
    /// operator delete for plain native blocks, which hold no state handle.
    /// </summary>
    internal static void Delete(void* p, ulong size)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>
    /// The host's heap allocation; heap 0 is the default heap. The block is zeroed.
    /// </summary>
    internal static void* zcHeapAlloc(long heap, ulong size)
    {
        return @new(size);
    }

    /// <summary>
    /// Frees a block from zcHeapAlloc that holds no constructed object.
    /// </summary>
    internal static void DeleteAllocation(void* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>
    /// Constructs in place: a device configuration with no device. A block that already holds a
    /// configuration gets its state replaced.
    /// </summary>
    internal static ZcPlPlotConfigInfo* ZcPlPlotConfigInfo_ZcPlPlotConfigInfo(ZcPlPlotConfigInfo* p)
    {
        ConstructOver(p, new HostPlotConfigInfo());
        return p;
    }

    /// <summary>
    /// The copy constructor, in place; as above for a block already constructed.
    /// </summary>
    internal static ZcPlPlotConfigInfo* ZcPlPlotConfigInfo_ZcPlPlotConfigInfo(ZcPlPlotConfigInfo* p, ZcPlPlotConfigInfo* other)
    {
        ConstructOver(p, other->Host.Clone());
        return p;
    }

    internal static char* ZcPlPlotConfigInfo_DeviceName(ZcPlPlotConfigInfo* p) { return p->Host.DeviceName.Chars; }
    internal static char* ZcPlPlotConfigInfo_FullPath(ZcPlPlotConfigInfo* p) { return p->Host.FullPath.Chars; }
    internal static DeviceType ZcPlPlotConfigInfo_DeviceType(ZcPlPlotConfigInfo* p) { return p->Host.DeviceType; }
    internal static void ZcPlPlotConfigInfo_DeviceType(ZcPlPlotConfigInfo* p, DeviceType deviceType) { p->Host.DeviceType = deviceType; }

    /// <summary>
    /// Destroys the entries and frees the array's block.
    /// </summary>
    internal static void DeletePlotConfigInfoArray(ZcPlPlotConfigInfoArray* p)
    {
        HostNativeArray.Destroy(p, sizeof(ZcPlPlotConfigInfo));
        Marshal.FreeHGlobal((IntPtr)p);
    }

    private static void ConstructOver(void* p, object state)
    {
        IntPtr handle = *(IntPtr*)p;
        if (handle != IntPtr.Zero)
        {
            GCHandle.FromIntPtr(handle).Free();
        }
        NativeHeap.Construct(p, state);
    }

    // The publish-job description (DSD).

    internal static ZcPlDSDData* ConstructDsdData(ZcPlDSDData* p)
    {
        NativeHeap.Construct(p, new HostDsdData());
        return p;
    }

    internal static ZcPlDSDData* ConstructDsdDataCopy(ZcPlDSDData* p, ZcPlDSDData* other)
    {
        NativeHeap.Construct(p, other->Host.Clone());
        return p;
    }

    internal static void AssignDsdData(ZcPlDSDData* p, ZcPlDSDData* other)
    {
        p->Host.CopyFrom(other->Host);
    }

    internal static void SetDsdEntries(ZcPlDSDData* p, ZcPlDSDEntries* entries)
    {
        p->Host.Entries = entries->Entries().ConvertAll(e => e.Clone());
    }

    /// <summary>
    /// Copies the job's sheets into the given array.
    /// </summary>
    internal static void GetDsdEntries(ZcPlDSDData* p, ZcPlDSDEntries* entries)
    {
        entries->SetEntries(p->Host.Entries);
    }

    internal static ZcPlDSDEntry.SheetType GetSheetType(ZcPlDSDData* p) { return p->Host.SheetType; }
    internal static void SetSheetType(ZcPlDSDData* p, ZcPlDSDEntry.SheetType value) { p->Host.SheetType = value; }
    internal static uint GetMajorVersion(ZcPlDSDData* p) { return p->Host.MajorVersion; }
    internal static void SetMajorVersion(ZcPlDSDData* p, uint value) { p->Host.MajorVersion = value; }
    internal static uint GetMinorVersion(ZcPlDSDData* p) { return p->Host.MinorVersion; }
    internal static void SetMinorVersion(ZcPlDSDData* p, uint value) { p->Host.MinorVersion = value; }
    internal static uint GetNoOfCopies(ZcPlDSDData* p) { return p->Host.NoOfCopies; }
    internal static void SetNoOfCopies(ZcPlDSDData* p, uint value) { p->Host.NoOfCopies = value; }
    internal static bool GetIsSheetSet(ZcPlDSDData* p) { return p->Host.IsSheetSet; }
    internal static void SetIsSheetSet(ZcPlDSDData* p, bool value) { p->Host.IsSheetSet = value; }
    internal static bool GetIsHomogeneous(ZcPlDSDData* p) { return p->Host.IsHomogeneous; }
    internal static void SetIsHomogeneous(ZcPlDSDData* p, bool value) { p->Host.IsHomogeneous = value; }
    internal static bool GetPlotStampOn(ZcPlDSDData* p) { return p->Host.PlotStampOn; }
    internal static void SetPlotStampOn(ZcPlDSDData* p, bool value) { p->Host.PlotStampOn = value; }
    internal static bool GetIncludeLayerInfo(ZcPlDSDData* p) { return p->Host.IncludeLayerInfo; }
    internal static void SetIncludeLayerInfo(ZcPlDSDData* p, bool value) { p->Host.IncludeLayerInfo = value; }
    internal static bool GetPromptForDwfName(ZcPlDSDData* p) { return p->Host.PromptForDwfName; }
    internal static void SetPromptForDwfName(ZcPlDSDData* p, bool value) { p->Host.PromptForDwfName = value; }
    internal static bool GetPwdProtectPublishedDwf(ZcPlDSDData* p) { return p->Host.PwdProtectPublishedDwf; }
    internal static void SetPwdProtectPublishedDwf(ZcPlDSDData* p, bool value) { p->Host.PwdProtectPublishedDwf = value; }
    internal static bool GetPromptForPassword(ZcPlDSDData* p) { return p->Host.PromptForPassword; }
    internal static void SetPromptForPassword(ZcPlDSDData* p, bool value) { p->Host.PromptForPassword = value; }
    internal static bool GetInitializeLayouts(ZcPlDSDData* p) { return p->Host.InitializeLayouts; }
    internal static void SetInitializeLayouts(ZcPlDSDData* p, bool value) { p->Host.InitializeLayouts = value; }
    internal static char* GetProjectPath(ZcPlDSDData* p) { return p->Host.ProjectPath.Chars; }
    internal static char* GetDestinationName(ZcPlDSDData* p) { return p->Host.DestinationName.Chars; }
    internal static char* GetPassword(ZcPlDSDData* p) { return p->Host.Password.Chars; }
    internal static char* GetSheetSetName(ZcPlDSDData* p) { return p->Host.SheetSetName.Chars; }
    internal static char* GetSelectionSetName(ZcPlDSDData* p) { return p->Host.SelectionSetName.Chars; }
    internal static char* GetCategoryName(ZcPlDSDData* p) { return p->Host.CategoryName.Chars; }
    internal static char* GetLogFilePath(ZcPlDSDData* p) { return p->Host.LogFilePath.Chars; }

    internal static ZcPlDSDEntry* ConstructDsdEntry(ZcPlDSDEntry* p)
    {
        NativeHeap.Construct(p, new HostDsdEntry());
        return p;
    }

    internal static ZcPlDSDEntry* ConstructDsdEntryCopy(ZcPlDSDEntry* p, ZcPlDSDEntry* other)
    {
        NativeHeap.Construct(p, other->Host.Clone());
        return p;
    }

    internal static void AssignDsdEntry(ZcPlDSDEntry* p, ZcPlDSDEntry* other)
    {
        p->Host.CopyFrom(other->Host);
    }

    internal static char* GetDwgName(ZcPlDSDEntry* p) { return p->Host.DwgName.Chars; }
    internal static char* GetLayout(ZcPlDSDEntry* p) { return p->Host.Layout.Chars; }
    internal static char* GetTitle(ZcPlDSDEntry* p) { return p->Host.Title.Chars; }
    internal static char* GetNps(ZcPlDSDEntry* p) { return p->Host.Nps.Chars; }
    internal static char* GetNpsSourceDwg(ZcPlDSDEntry* p) { return p->Host.NpsSourceDwg.Chars; }
    internal static char* GetOriginalSheetPath(ZcPlDSDEntry* p) { return p->Host.OriginalSheetPath.Chars; }
    internal static char* GetTraceSession(ZcPlDSDEntry* p) { return p->Host.TraceSession.Chars; }

    /// <summary>
    /// Constructs an empty sheet array in place; an empty array holds no element block.
    /// </summary>
    internal static ZcPlDSDEntries* ZcPlDSDEntries_ZcPlDSDEntries(ZcPlDSDEntries* p)
    {
        p->SetEntries(new HostDsdEntry[0]);
        return p;
    }

    /// <summary>
    /// The copy constructor, in place: the array gets its own copies of the other's sheets.
    /// </summary>
    internal static ZcPlDSDEntries* ZcPlDSDEntries_ZcPlDSDEntries(ZcPlDSDEntries* p, ZcPlDSDEntries* other)
    {
        p->SetEntries(other->Entries());
        return p;
    }

    /// <summary>
    /// Destroys the sheets and frees the array's block.
    /// </summary>
    internal static void DeleteDsdEntries(ZcPlDSDEntries* p)
    {
        HostNativeArray.Destroy(p, sizeof(ZcPlDSDEntry));
        Marshal.FreeHGlobal((IntPtr)p);
    }
}

/*
 * Connects native memory to managed objects through small static helpers. Many helpers treat the
 * first 8 bytes of a native struct as a slot that holds a GCHandle. For each managed type, one
 * helper puts an empty handle into the slot, one replaces the handle's target, one or two read the
 * target back as a typed object, and one frees the handle and writes 0. So a slot goes through
 * allocate, set, read and free, in that order. Other helpers size and release raw node and array
 * blocks, copy window-handle arrays with size checks, turn strings into unmanaged UTF-16 buffers
 * and pass selection sets and result buffers on to native release calls.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.GraphicsSystem;
using EvnoTec.ZaldeLix.Windows;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Runtime;

internal unsafe partial class Module1
{
    /// <summary>
    /// Frees the handle stored in the slot and then writes 0 there. The zero matters: a later read
    /// or free through this slot converts IntPtr.Zero to a GCHandle, which throws
    /// InvalidOperationException. Without it, the call would reach a handle that is already
    /// released and may have been reused.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void deq(global::ls* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        // The handle's IntPtr is stored as a 64-bit long in the slot's first 8 bytes, as der
        // writes it.
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    /// <summary>
    /// Starts a slot's life by allocating a normal GCHandle with a null target and writing its
    /// IntPtr into the first 8 bytes. The old content is overwritten without being read, so each
    /// call must be matched by one deq on the same slot.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static global::ls* der(global::ls* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Returns the handle's target cast to DocWindowManagerCollection. A null target gives null,
    /// and a target of another type throws InvalidCastException. The slot must hold a live handle,
    /// so a zeroed slot throws InvalidOperationException.
    /// </summary>
    [SecuritySafeCritical]
    internal static DocWindowManagerCollection dfd(global::mb* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (DocWindowManagerCollection)gch.Target;
    }

    /// <summary>
    /// Performs the same lookup as dfd. Neither call changes the slot or how long the handle lives.
    /// </summary>
    [SecuritySafeCritical]
    internal static DocWindowManagerCollection dfe(global::mb* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (DocWindowManagerCollection)gch.Target;
    }

    /// <summary>
    /// Releases the slot that dfd and dfe read. After this call both of them throw on this slot
    /// until a new handle is stored in it.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void dff(global::mb* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    /// <summary>
    /// The iterator's whole state is the node address in its first 8 bytes. The same iterator
    /// pointer is returned so the call can be chained.
    /// </summary>
    internal static global::std.ly* dfh(global::std.ly* iterator, global::std.mc* _Pnode, global::std.md* _Plist)
    {
        *(long*)iterator = (long)_Pnode;
        return iterator;
    }

    internal static global::std.mc* dfl(global::std.mf* allocator, ulong _Count)
    {
        void* memory;
        ulong byteCount;
        byteCount = _Count * (ulong)48;
        // 384307168202282325 is ulong.MaxValue divided by 48, rounded down. That many elements
        // times 48 is 18446744073709551600, which still fits; one more element would wrap.
        if ((ulong)384307168202282325 < _Count)
        {
            byteCount = (ulong)18446744073709551615;
            memory = cvr(byteCount);
        }
        else if (byteCount >= (ulong)4096)
        {
            // Example: _Count 100 gives 4800 bytes and takes this branch, while _Count 10 gives
            // 480 bytes and goes to @new below.
            memory = cvr(byteCount);
        }
        else if (byteCount != (ulong)0)
        {
            memory = @new(byteCount);
        }
        else
        {
            // For an empty request the caller gets null and must not dereference it.
            memory = (void*)0;
        }
        return (global::std.mc*)memory;
    }

    /// <summary>
    /// Releases one node. The size 48 given to delete matches a dfl block allocated for a _Count of
    /// 1.
    /// </summary>
    internal static void dfq(global::std.mf* _Al, global::std.mc* _Ptr)
    {
        delete((void*)_Ptr, (ulong)48);
    }

    internal static void dfs(global::std.ma* node, global::std._Not_a_node_tag tag)
    {
    }

    /// <summary>
    /// Reinterprets the list pointer as the allocator type that dfq takes and passes the node on to
    /// be released.
    /// </summary>
    internal static void dfw(global::std.me* list, global::std.mc* _Pnode)
    {
        dfq((global::std.mf*)list, _Pnode);
    }

    /// <summary>
    /// Copies a handle slot. It reads the source handle's target and allocates a new, separate
    /// GCHandle to that same object in target. The managed object is shared, not duplicated. Source
    /// and target therefore each need their own free call, and freeing one leaves the other usable.
    /// </summary>
    [SpecialName]
    internal static global::lr* dfy(global::lr* target, global::lr* source)
    {
        IntPtr ptr;
        IntPtr ip;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)source);
        gch = (GCHandle)ptr;
        ip = GCHandle.ToIntPtr(GCHandle.Alloc(gch.Target));
        *(long*)target = (long)ip;
        return target;
    }

    /// <summary>
    /// Prepares the reactor by storing a fresh null-target handle in its first 8 bytes through dgj,
    /// then returns the same pointer. dge reverses this.
    /// </summary>
    internal static RecentDocumentReactor* dgd(RecentDocumentReactor* reactor, RecentDocumentCollection rencentDocs)
    {
        dgj((global::mr*)reactor);
        return reactor;
    }

    /// <summary>
    /// Tears down what dgd set up: dgi frees the reactor's handle and zeroes the slot.
    /// </summary>
    internal static void dge(RecentDocumentReactor* reactor)
    {
        dgi((global::mr*)reactor);
    }

    internal static void dgf(global::std.mo* list)
    {
        dgn(list);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void dgi(global::mr* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    /// <summary>
    /// Allocates the empty handle that dgd stores in a new reactor. Any earlier value in the slot
    /// is overwritten without being checked.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static global::mr* dgj(global::mr* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Slots of this kind can also be filled by dhv. The object returned here may therefore be one
    /// that dhv copied from another slot.
    /// </summary>
    [SecuritySafeCritical]
    internal static RecentDocument dgk(global::ms* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (RecentDocument)gch.Target;
    }

    /// <summary>
    /// Frees a slot filled by dhv or another allocation. Each copy made by dhv needs its own call
    /// here.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void dgl(global::ms* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    /// <summary>
    /// Reinterprets the list as the type dgo takes. dgo then releases the block whose address sits
    /// in the list's first 8 bytes.
    /// </summary>
    internal static void dgm(global::std.mt* list)
    {
        dgo((global::std.mu*)list);
    }

    /// <summary>
    /// Releases 32 bytes at the address held in the list's first field. The list itself is not
    /// freed, and the field keeps the address, so that field must not be used again afterwards.
    /// </summary>
    internal static void dgo(global::std.mu* list)
    {
        delete((void*)*(long*)list, (ulong)32);
    }

    /// <summary>
    /// Returns the same address under another pointer type. No data is read or changed.
    /// </summary>
    internal static global::std.mz* dgs(global::std.my* list)
    {
        return (global::std.mz*)list;
    }

    /// <summary>
    /// Returns the fixed limit 2305843009213693951 whatever list is passed. It equals
    /// ulong.MaxValue divided by 8, the same threshold dhj checks before its byte count for 8-byte
    /// elements would wrap.
    /// </summary>
    internal static ulong dhf(global::std.mo* list)
    {
        return (ulong)2305843009213693951;
    }

    /// <summary>
    /// As in dfh, the iterator stores only the node address in its first 8 bytes.
    /// </summary>
    internal static global::std.mk* dhh(global::std.mk* iterator, global::std.na* _Pnode, global::std.nb* _Plist)
    {
        *(long*)iterator = (long)_Pnode;
        return iterator;
    }

    internal static global::std.ml* dhj(global::std.mz* allocator, ulong _Count)
    {
        void* memory;
        ulong byteCount;
        byteCount = _Count * (ulong)8;
        if ((ulong)2305843009213693951 < _Count)
        {
            byteCount = (ulong)18446744073709551615;
            memory = cvr(byteCount);
        }
        else if (byteCount >= (ulong)4096)
        {
            memory = cvr(byteCount);
        }
        else if (byteCount != (ulong)0)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = (void*)0;
        }
        return (global::std.ml*)memory;
    }

    /// <summary>
    /// Forwards the range, destination and allocator to dhq with two tag arguments set to their
    /// default values. The result is whatever dhq returns.
    /// </summary>
    internal static global::std.ml* dhm(global::std.ml* _First, global::std.ml* _Last, global::std.ml* _Dest, global::std.mz* _Al)
    {
        global::std._Unused_parameter _Ltag = default(global::std._Unused_parameter);
        global::std._General_ptr_iterator_tag _Fiter_cat = default(global::std._General_ptr_iterator_tag);
        return dhq(_First, _Last, _Dest, _Al, _Fiter_cat, _Ltag);
    }

    internal static void dhr(global::std.ne* value)
    {
    }

    /// <summary>
    /// Performs the same copy as dfy for another slot type. The target slot receives a new handle,
    /// so dgl must be called on both slots.
    /// </summary>
    [SpecialName]
    internal static global::ms* dhv(global::ms* target, global::ms* source)
    {
        IntPtr ptr;
        IntPtr ip;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)source);
        gch = (GCHandle)ptr;
        ip = GCHandle.ToIntPtr(GCHandle.Alloc(gch.Target));
        *(long*)target = (long)ip;
        return target;
    }

    internal static global::std.na* dhy(global::std.nc* allocator, ulong _Count)
    {
        void* memory;
        ulong byteCount;
        byteCount = _Count * (ulong)32;
        if ((ulong)576460752303423487 < _Count)
        {
            byteCount = (ulong)18446744073709551615;
            memory = cvr(byteCount);
        }
        else if (byteCount >= (ulong)4096)
        {
            memory = cvr(byteCount);
        }
        else if (byteCount != (ulong)0)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = (void*)0;
        }
        return (global::std.na*)memory;
    }

    /// <summary>
    /// Converts _Plist by value to the type dgh expects and calls dgh with list and result. It
    /// returns result so the caller can chain the call.
    /// </summary>
    internal static global::std.mh* dia(global::std.mm* list, global::std.mh* result, global::std.mh _Plist)
    {
        global::std.mj _Lockit;
        _Lockit = (global::std.mj)_Plist;
        dgh(list, result, _Lockit);
        return result;
    }

    /// <summary>
    /// Reads the UserConfigurationManager stored by div. Before div runs, a slot from dix yields
    /// null.
    /// </summary>
    [SecuritySafeCritical]
    internal static UserConfigurationManager diu(global::nf* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (UserConfigurationManager)gch.Target;
    }

    /// <summary>
    /// Replaces the target of the handle already in the slot instead of allocating a new one, so
    /// dix must run first. On a zeroed slot the conversion throws InvalidOperationException.
    /// Typical order: dix, then div, then diu any number of times, then diw.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static global::nf* div(global::nf* handle, UserConfigurationManager t)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Target = t;
        return handle;
    }

    /// <summary>
    /// Ends the sequence started by dix. After this the slot reads as 0 until dix runs again.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void diw(global::nf* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static global::nf* dix(global::nf* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Copies str into a new unmanaged, null-terminated UTF-16 buffer and stores its address in the
    /// converter's first 8 bytes. A null str stores 0. The buffer stays allocated until diz runs.
    /// </summary>
    internal static StringToUnicode* diy(StringToUnicode* converter, string str)
    {
        IntPtr ip = Marshal.StringToHGlobalUni(str);
        *(long*)converter = (long)ip;
        return converter;
    }

    /// <summary>
    /// Frees the buffer that diy stored; a stored 0 is accepted by FreeHGlobal. The slot keeps its
    /// value afterwards, so each diy must be matched by exactly one diz.
    /// </summary>
    internal static void diz(StringToUnicode* converter)
    {
        IntPtr ptr;
        ptr = (IntPtr)(*(long*)converter);
        Marshal.FreeHGlobal(ptr);
    }

    /// <summary>
    /// Reads the Control stored by djg. It throws InvalidCastException if the handle's target is
    /// not a Control.
    /// </summary>
    [SecuritySafeCritical]
    internal static Control dje(global::dj* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (Control)gch.Target;
    }

    /// <summary>
    /// Performs the same lookup as dje.
    /// </summary>
    [SecuritySafeCritical]
    internal static Control djf(global::dj* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (Control)gch.Target;
    }

    /// <summary>
    /// Sets the Control target of an existing handle. The slot must already hold a live handle,
    /// because this call allocates none.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static global::dj* djg(global::dj* handle, Control t)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Target = t;
        return handle;
    }

    internal static void djj(CObject* p)
    {
    }

    /// <summary>
    /// Calls djn only when the first 8 bytes are nonzero. An empty or cleared object therefore
    /// passes through without any call.
    /// </summary>
    internal static void djm(global::ng* p)
    {
        if ((*(long*)p != 0))
        {
            djn((global::nh*)p);
        }
    }

    internal static void djq([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, ZcDbFullSubentPath* pDest, int nBufLen, ZcDbFullSubentPath* pSource, int nCount)
    {
    }

    /// <summary>
    /// Passes the selection set's address to zcedSSFree and hands the returned status to
    /// Interop.CheckZds.
    /// </summary>
    internal static void djv(global::EvnoTec.ZaldeLix.EditorInput.SSet* selectionSet)
    {
        Interop.CheckZds(zcedSSFree((long*)selectionSet));
    }

    internal static void dkj(global::EvnoTec.ZaldeLix.EditorInput.MgInputContextReactorImp* reactor, ZcGePoint3d* pointIn, char* promptString, int initGetFlags, char* pKeywords)
    {
    }

    internal static void dkk(global::EvnoTec.ZaldeLix.EditorInput.MgInputContextReactorImp* reactor, Zcad.PromptStatus returnStatus, double* distance, char** pKeyword)
    {
    }

    internal static void dlf(global::EvnoTec.ZaldeLix.EditorInput.MgInputContextReactorImp* reactor, int ssgetFlags, int ssgetMode, ZcEdSelectionSetService* service, global::cd* selectionSet, resbuf* rbPoints)
    {
    }

    internal static void dlg(global::EvnoTec.ZaldeLix.EditorInput.MgInputContextReactorImp* reactor, int ssgetFlags, int ssgetMode, ZcEdSelectionSetService* service, global::cd* selectionSet, resbuf* rbPoints, global::ce* removeIndexes, global::jt* removeSubentIndexes)
    {
    }

    /// <summary>
    /// Reads the Editor stored by dlz. dly performs the same lookup.
    /// </summary>
    [SecuritySafeCritical]
    internal static Editor dlx(global::nk* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (Editor)gch.Target;
    }

    [SecuritySafeCritical]
    internal static Editor dly(global::nk* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (Editor)gch.Target;
    }

    /// <summary>
    /// Swaps the Editor target of the handle that dmb allocated. dma later frees that handle and
    /// zeroes the slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static global::nk* dlz(global::nk* handle, Editor t)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Target = t;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void dma(global::nk* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static global::nk* dmb(global::nk* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Reads the PointMonitorEventHandler set by dmf from a handle that dmh allocated.
    /// </summary>
    [SecuritySafeCritical]
    internal static PointMonitorEventHandler dme(global::kg* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (PointMonitorEventHandler)gch.Target;
    }

    /// <summary>
    /// Replaces the delegate target, which stays reachable through the handle until dmg frees it.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static global::kg* dmf(global::kg* handle, PointMonitorEventHandler t)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Target = t;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void dmg(global::kg* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static global::kg* dmh(global::kg* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Reads the PointFilterEventHandler set by dmj. The slot must come from dml and must not yet
    /// have been freed by dmk.
    /// </summary>
    [SecuritySafeCritical]
    internal static PointFilterEventHandler dmi(global::kh* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (PointFilterEventHandler)gch.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static global::kh* dmj(global::kh* handle, PointFilterEventHandler t)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Target = t;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void dmk(global::kh* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static global::kh* dml(global::kh* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Copies nCount window handles into a buffer of nBufLen entries, sizing both in bytes at 8
    /// bytes per entry; nBufLen 4 and nCount 3 give 32 and 24. A count of zero or less copies
    /// nothing after dmr runs. When source and destination are the same buffer the copy goes
    /// through dmu, whose memmove tolerates overlapping ranges; otherwise it goes through dmt.
    /// </summary>
    internal static void dmp(HWND__** pDest, int nBufLen, HWND__** pSource, int nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        dmr(bSameBuffer, pDest, nBufLen, pSource, nCount);
        if ((nCount > 0))
        {
            if (bSameBuffer)
            {
                dmu((void*)pDest, (ulong)nBufLen * (ulong)8, (void*)pSource, (ulong)nCount * (ulong)8);
            }
            else
            {
                dmt((void*)pDest, (ulong)nBufLen * (ulong)8, (void*)pSource, (ulong)nCount * (ulong)8);
            }
        }
    }

    internal static void dmr([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, HWND__** pDest, int nBufLen, HWND__** pSource, int nCount)
    {
    }

    /// <summary>
    /// Moves bytes with checks. A zero source size returns 0 before any pointer is examined, so
    /// null pointers are allowed in that case. Otherwise a null destination or source sets errno
    /// and returns 22. A destination smaller than the source sets errno and returns 34. No failure
    /// copies anything. Example: a 32-byte destination and a 24-byte source moves 24 bytes and
    /// returns 0, while a 16-byte destination with the same source returns 34.
    /// </summary>
    internal static int dmu(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        if ((_SourceSize != (ulong)0))
        {
            if ((_Destination == (void*)0))
            {
                *(_errno()) = 22;
                _invalid_parameter_noinfo();
                return 22;
            }
            else
            {
                if ((_Source == (void*)0))
                {
                    *(_errno()) = 22;
                    _invalid_parameter_noinfo();
                    return 22;
                }
                else
                {
                    if ((_DestinationSize < _SourceSize))
                    {
                        *(_errno()) = 34;
                        _invalid_parameter_noinfo();
                        return 34;
                    }
                    else
                    {
                        // memmove copes with overlapping source and destination, which dmp relies
                        // on when bSameBuffer is true.
                        memmove(_Destination, _Source, _SourceSize);
                        return 0;
                    }
                }
            }
        }
        else
        {
            return 0;
        }
    }

    internal static void dnb(ZcEdInputContextReactor* reactor, ZcGePoint3d* pointIn, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dnc(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, ZcGePoint3d* pointOut, char** keyword)
    {
    }

    internal static void dnd(ZcEdInputContextReactor* reactor, ZcGePoint3d* pointIn, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dne(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, double* value, char** keyword)
    {
    }

    internal static void dnf(ZcEdInputContextReactor* reactor, ZcGePoint3d* pointIn, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dng(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, double* value, char** keyword)
    {
    }

    internal static void dnh(ZcEdInputContextReactor* reactor, ZcGePoint3d* pointIn, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dni(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, double* value, char** keyword)
    {
    }

    internal static void dnj(ZcEdInputContextReactor* reactor, ZcGePoint3d* pointIn, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dnk(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, ZcGePoint3d* pointOut, char** keyword)
    {
    }

    internal static void dnl(ZcEdInputContextReactor* reactor, ZcGePoint3d* pointIn, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dnm(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, double* value, char** keyword)
    {
    }

    internal static void dnn(ZcEdInputContextReactor* reactor, char* promptString, int initGetFlags)
    {
    }

    internal static void dno(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, char* input)
    {
    }

    internal static void dnp(ZcEdInputContextReactor* reactor, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dnq(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, char** keyword)
    {
    }

    internal static void dnr(ZcEdInputContextReactor* reactor, int* value, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dns(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, int* value, char** keyword)
    {
    }

    internal static void dnt(ZcEdInputContextReactor* reactor, int* value, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dnu(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, int* value, char** keyword)
    {
    }

    internal static void dnv(ZcEdInputContextReactor* reactor, double* value, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dnw(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, double* value, char** keyword)
    {
    }

    internal static void dnx(ZcEdInputContextReactor* reactor, char* promptString, int initGetFlags, char* keywords)
    {
    }

    internal static void dny(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, ZcDbObjectId* entityId, ZcGePoint3d* pickPoint, char* keyword)
    {
    }

    internal static void dnz(ZcEdInputContextReactor* reactor, char* promptString, [MarshalAs(UnmanagedType.U1)] bool flag, int initGetFlags, char* keywords)
    {
    }

    internal static void doa(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, ZcDbObjectId entityId, ZcGePoint3d* pickPoint, ZcGeMatrix3d* transform, resbuf* containers, char* keyword)
    {
    }

    internal static void dob(ZcEdInputContextReactor* reactor, char* promptString, int initGetFlags, char* keywords, char* selectPrompt, global::cj* points, resbuf* filter)
    {
    }

    internal static void dod(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, global::cd* selectionSet)
    {
    }

    internal static void doe(ZcEdInputContextReactor* reactor, char* promptString)
    {
    }

    internal static void dof(ZcEdInputContextReactor* reactor, Zcad.PromptStatus returnStatus, ZcGePoint3d* point, ZcGeVector3d* vector)
    {
    }

    internal static void dog(ZcEdInputContextReactor* reactor)
    {
    }

    internal static void doh(ZcEdInputContextReactor* reactor)
    {
    }

    internal static void doi(ZcEdInputContextReactor* reactor, ZcGePoint3d* point)
    {
    }

    internal static Zcad.ErrorStatus dox(ZcMgJigEntity* entity, ZcDbExtents* extents)
    {
        return Zcad.ErrorStatus.eNotImplementedYet;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dpi(ZcMgDrawJig* jig)
    {
        return true;
    }

    /// <summary>
    /// Reads the DrawJig stored by dpr. The cast fails with InvalidCastException for any other
    /// target type.
    /// </summary>
    [SecuritySafeCritical]
    internal static DrawJig dpq(global::nl* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (DrawJig)gch.Target;
    }

    /// <summary>
    /// Sets the DrawJig target on the handle that dpt created. dps releases that handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static global::nl* dpr(global::nl* handle, DrawJig t)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Target = t;
        return handle;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void dps(global::nl* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static global::nl* dpt(global::nl* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Reads the Jig target. Since DrawJig slots use a different handle family, a Jig read here
    /// comes from dpv.
    /// </summary>
    [SecuritySafeCritical]
    internal static Jig dpu(global::nm* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (Jig)gch.Target;
    }

    /// <summary>
    /// Replaces the Jig target without allocating a handle, so dpx must have filled the slot first.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static global::nm* dpv(global::nm* handle, Jig t)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Target = t;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void dpw(global::nm* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static global::nm* dpx(global::nm* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Skips null pointers and passes any other pointer to zcHeapFree, with 0 as the first
    /// argument.
    /// </summary>
    internal static void dpy(void* p)
    {
        if ((p != (void*)0))
        {
            zcHeapFree(0, p);
        }
    }

    /// <summary>
    /// Passes the entity on to fqf as a ZcDbObject pointer. The cast keeps the same address.
    /// </summary>
    internal static void dpz(ZcDbEntity* entity)
    {
        fqf((ZcDbObject*)entity);
    }

    internal static void dqa(JigPromptWrapper* wrapper)
    {
    }

    /// <summary>
    /// Reads the LivePreviewActionBase stored by dqh from a handle that dqj allocated.
    /// </summary>
    [SecuritySafeCritical]
    internal static LivePreviewActionBase dqg(global::nt* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (LivePreviewActionBase)gch.Target;
    }

    /// <summary>
    /// Replaces the action target, which stays reachable until dqi frees the handle and zeroes the
    /// slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static global::nt* dqh(global::nt* handle, LivePreviewActionBase t)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Target = t;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void dqi(global::nt* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static global::nt* dqj(global::nt* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Runs fql on the lock object, then frees its 32-byte block only when bit 0 of value is set;
    /// with value 0 the memory stays allocated. The incoming pointer is returned in both cases, so
    /// a caller that set bit 0 must not use it afterwards.
    /// </summary>
    internal static void* dqk(ZcAxDocLock* p, uint value)
    {
        fql(p);
        if (((value & 1) != 0))
        {
            delete((void*)p, (ulong)32);
        }
        return (void*)p;
    }

    /// <summary>
    /// Reads the SelectionTextInputEventHandler set by dqq. The slot must come from drr and must
    /// not yet have been passed to dre.
    /// </summary>
    [SecuritySafeCritical]
    internal static SelectionTextInputEventHandler dqp(global::nx* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        return (SelectionTextInputEventHandler)gch.Target;
    }

    /// <summary>
    /// Changes only the delegate target. The handle and the slot value stay the same.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static global::nx* dqq(global::nx* handle, SelectionTextInputEventHandler t)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Target = t;
        return handle;
    }

    /// <summary>
    /// Releases, through drd, the 48-byte node whose address is stored in the list's first 8 bytes.
    /// The list's field is not reset.
    /// </summary>
    internal static void dqr(global::std.oa* list)
    {
        drd((global::std.od*)list, (global::std.oc*)*(long*)list);
    }

    /// <summary>
    /// The list pointer does not enter the result: the iterator is just the node address.
    /// </summary>
    internal static global::std.oe* dqy(global::std.oe* iterator, global::std.oc* _Pnode, global::std.ob* _Plist)
    {
        *(long*)iterator = (long)_Pnode;
        return iterator;
    }

    /// <summary>
    /// Uses the same 48-byte sizing as dfl. Single nodes from here match the size that drd
    /// releases.
    /// </summary>
    internal static global::std.oc* drb(global::std.od* allocator, ulong _Count)
    {
        void* memory;
        ulong byteCount;
        byteCount = _Count * (ulong)48;
        if ((ulong)384307168202282325 < _Count)
        {
            byteCount = (ulong)18446744073709551615;
            memory = cvr(byteCount);
        }
        else if (byteCount >= (ulong)4096)
        {
            memory = cvr(byteCount);
        }
        else if (byteCount != (ulong)0)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = (void*)0;
        }
        return (global::std.oc*)memory;
    }

    /// <summary>
    /// Releases a node as a 48-byte block, matching what drb allocates for a _Count of 1.
    /// </summary>
    internal static void drd(global::std.od* _Al, global::std.oc* _Ptr)
    {
        delete((void*)_Ptr, (ulong)48);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void dre(global::nx* handle)
    {
        IntPtr ptr;
        GCHandle gch;
        ptr = (IntPtr)(*(long*)handle);
        gch = (GCHandle)ptr;
        gch.Free();
        *(long*)handle = 0;
    }

    /// <summary>
    /// Reinterprets the list as the allocator type that drd takes and releases the given node.
    /// </summary>
    internal static void drl(global::std.oa* list, global::std.oc* _Pnode)
    {
        drd((global::std.od*)list, _Pnode);
    }

    /// <summary>
    /// Allocates the null-target handle that dqq later fills and dre frees.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static global::nx* drr(global::nx* handle)
    {
        IntPtr ip = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(long*)handle = (long)ip;
        return handle;
    }

    /// <summary>
    /// Reads the buffer address from the first 8 bytes. A value of 0 means there is nothing to
    /// release, so no call is made. A nonzero address goes to zcutRelRb and the returned status to
    /// Interop.CheckZds. The slot is not reset, so the owner must call this only once per buffer.
    /// </summary>
    internal static void drs(Resbuf* buffer)
    {
        ulong ul;
        ul = (ulong)(*(long*)buffer);
        if ((ul != (ulong)0))
        {
            Interop.CheckZds(zcutRelRb(ul));
        }
    }
}

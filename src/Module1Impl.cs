using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;

internal unsafe partial class Module1
{
    /// <summary> 
    /// Native function to forward the construction of a native array wrapper. 
    /// </summary> 
    /// <returns>The wrapper pointer</returns> 
    internal static unsafe jt* iks(jt* pThis, int count, ce* source)
    {
        return drz(pThis, count, source);
    }

    /// <summary> 
    /// Native function to memcopy an int[] to another int[] with 
    /// template action done according to bSameBuffer. 
    /// </summary> 
    /// <returns>None</returns> 
    internal static unsafe void dsb(int* pDest, int nBufLen, int* pSource, int nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        // dsg runs before any bytes move, and even when nCount is 0.
        dsg(bSameBuffer, pDest, nBufLen, pSource, nCount);
        // With a count of zero or below, nothing is copied, so a negative nCount never becomes a
        // huge unsigned size.
        if (nCount > 0)
        {
            // Use appropriate assignor 
            if (bSameBuffer)
                dsl((void*)pDest, (ulong)nBufLen * 4, (void*)pSource, (ulong)nCount * 4);
            else
                dsk((void*)pDest, (ulong)nBufLen * 4, (void*)pSource, (ulong)nCount * 4);
        }
    }

    internal static unsafe void dsg([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, int* pDest, int nBufLen, int* pSource, int nCount)
    {
    }

    internal static unsafe void dsj([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, ce* pDest, int nBufLen, ce* pSource, int nCount)
    {
    }

    /// <summary> 
    /// Native function to move memory from a buffer to another buffer, 
    /// memmove() is used to handle overlapped regions. 
    /// </summary> 
    /// <returns>Returns zero if successful and an error code on failure.</returns> 
    internal static unsafe int dsl(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        // An empty copy succeeds even if either pointer is null.
        if (_SourceSize == 0)
            // nothing to do
            return 0;
        // A null pointer sets errno to 22 and returns 22 without copying.
        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        // If the source is larger than the destination, errno is set to 34 and nothing is written,
        // so the destination is never overrun.
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        // memmove is used because the source and destination may overlap when both are in the same
        // buffer.
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary> 
    /// Native function to get the managed object held by a handle. 
    /// </summary>
    /// <returns>A ResultBuffer object</returns> 
    [SecuritySafeCritical]
    internal static unsafe EvnoTec.ZaldeLix.DatabaseServices.ResultBuffer dsp(oi* pThis)
    {
        // The holder stores the GCHandle as a 64-bit integer in its first field. It must have been
        // filled by the matching allocate function and not yet freed.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        return (EvnoTec.ZaldeLix.DatabaseServices.ResultBuffer)gchThis.Target;
    }

    /// <summary> 
    /// Native function to get the managed object held by a handle. 
    /// </summary>
    /// <returns>A ResultBuffer object</returns> 
    [SecuritySafeCritical]
    internal static unsafe EvnoTec.ZaldeLix.DatabaseServices.ResultBuffer dsq(oi* pThis)
    {
        // The holder stores the GCHandle as a 64-bit integer in its first field. It must have been
        // filled by the matching allocate function and not yet freed.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        return (EvnoTec.ZaldeLix.DatabaseServices.ResultBuffer)gchThis.Target;
    }

    /// <summary> 
    /// Native function to store a managed object in a handle.
    /// </summary>
    /// <returns>The handle holder</returns> 
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe oi* dsr(oi* pThis, EvnoTec.ZaldeLix.DatabaseServices.ResultBuffer t)
    {
        // This replaces the handle's target without allocating a new handle, so the holder keeps
        // the same handle value.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        gchThis.Target = t;
        return pThis;
    }

    /// <summary> 
    /// Native function to free a handle.
    /// </summary>
    /// <returns>None</returns> 
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void dss(oi* pThis)
    {
        // The handle is freed first and then the slot is zeroed, so no stale handle value is left
        // in the holder.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        gchThis.Free();
        *(long*)pThis = 0;
    }

    /// <summary> 
    /// Native function to allocate an empty handle. 
    /// </summary> 
    /// <returns>The handle holder</returns> 
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe oi* dst(oi* pThis)
    {
        // The handle starts with a null target and is filled later by the store function. Each
        // such handle must be released exactly once by the free function.
        IntPtr gch = (IntPtr)GCHandle.Alloc(null);
        *(long*)pThis = gch.ToInt64();
        return pThis;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dsz(ZcMgTransient* pThis)
    {
        return false;
    }

    /// <summary> 
    /// Native function to get the managed object held by a handle. 
    /// </summary>
    /// <returns>A Transient object</returns> 
    [SecuritySafeCritical]
    internal static unsafe EvnoTec.ZaldeLix.EditorInput.Transient dte(oj* pThis)
    {
        // The holder stores the GCHandle as a 64-bit integer in its first field. It must have been
        // filled by the matching allocate function and not yet freed.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        return (EvnoTec.ZaldeLix.EditorInput.Transient)gchThis.Target;
    }

    /// <summary> 
    /// Native function to store a managed object in a handle.
    /// </summary>
    /// <returns>The handle holder</returns> 
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe oj* dtf(oj* pThis, EvnoTec.ZaldeLix.EditorInput.Transient t)
    {
        // This replaces the handle's target without allocating a new handle, so the holder keeps
        // the same handle value.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        gchThis.Target = t;
        return pThis;
    }

    /// <summary> 
    /// Native function to free a handle.
    /// </summary>
    /// <returns>None</returns> 
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void dtg(oj* pThis)
    {
        // The handle is freed first and then the slot is zeroed, so no stale handle value is left
        // in the holder.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        gchThis.Free();
        *(long*)pThis = 0;
    }

    /// <summary> 
    /// Native function to allocate an empty handle. 
    /// </summary> 
    /// <returns>The handle holder</returns> 
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe oj* dth(oj* pVal)
    {
        // The handle starts with a null target and is filled later by the store function. Each
        // such handle must be released exactly once by the free function.
        IntPtr gch = (IntPtr)GCHandle.Alloc(null);
        *(long*)pVal = gch.ToInt64();
        return pVal;
    }

    /// <summary> 
    /// Native function to get the managed object held by a handle. 
    /// </summary>
    /// <returns>A Manager object</returns> 
    [SecuritySafeCritical]
    internal static unsafe EvnoTec.ZaldeLix.GraphicsSystem.Manager dtr(om* pThis)
    {
        // The holder stores the GCHandle as a 64-bit integer in its first field. It must have been
        // filled by the matching allocate function and not yet freed.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        return (EvnoTec.ZaldeLix.GraphicsSystem.Manager)gchThis.Target;
    }

    /// <summary> 
    /// Native function to get the managed object held by a handle. 
    /// </summary>
    /// <returns>A Manager object</returns> 
    [SecuritySafeCritical]
    internal static unsafe EvnoTec.ZaldeLix.GraphicsSystem.Manager dts(om* pThis)
    {
        // The holder stores the GCHandle as a 64-bit integer in its first field. It must have been
        // filled by the matching allocate function and not yet freed.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        return (EvnoTec.ZaldeLix.GraphicsSystem.Manager)gchThis.Target;
    }

    /// <summary> 
    /// Native function to store a managed object in a handle.
    /// </summary>
    /// <returns>The handle holder</returns> 
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe om* dtt(om* pThis, EvnoTec.ZaldeLix.GraphicsSystem.Manager t)
    {
        // This replaces the handle's target without allocating a new handle, so the holder keeps
        // the same handle value.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        gchThis.Target = t;
        return pThis;
    }

    /// <summary> 
    /// Native function to free a handle.
    /// </summary>
    /// <returns>None</returns> 
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void dtu(om* pThis)
    {
        // The handle is freed first and then the slot is zeroed, so no stale handle value is left
        // in the holder.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        gchThis.Free();
        *(long*)pThis = 0;
    }

    /// <summary> 
    /// Native function to allocate an empty handle. 
    /// </summary> 
    /// <returns>The handle holder</returns> 
    [DebuggerStepThrough()]
    [SecuritySafeCritical()]
    internal static unsafe om* dtv(om* pVal)
    {
        // The handle starts with a null target and is filled later by the store function. Each
        // such handle must be released exactly once by the free function.
        IntPtr gch = (IntPtr)GCHandle.Alloc(null);
        *(long*)pVal = gch.ToInt64();
        return pVal;
    }

    internal static unsafe void dty(ZcGsReactor* pThis, ZcGsView* view)
    {
    }

    internal static unsafe void dtz(ZcGsReactor* pThis, ZcGsView* view)
    {
    }

    internal static unsafe void dua(ZcGsReactor* pThis, ZcGsView* view, int value)
    {
    }

    internal static unsafe void dub(ZcGsReactor* pThis, ZcGsView* view, int value)
    {
    }

    internal static unsafe void duc(ZcGsReactor* pThis, ZcGsGraphicsKernel* kernel)
    {
    }

    internal static unsafe void dud(ZcGsReactor* pThis, ZcGsView* view, [MarshalAs(UnmanagedType.U1)] bool value)
    {
    }

    internal static unsafe void due(ZcGsReactor* pThis, ZcGsView* view, [MarshalAs(UnmanagedType.U1)] bool value)
    {
    }

    internal static unsafe void duj(oo* pThis)
    {
        dum((ot*)pThis);
    }

    internal static unsafe void duk(op* pThis)
    {
        dul((oq*)pThis);
    }

    /// <summary> 
    /// Native function to release a reference-counted buffer and free it 
    /// when the last reference is gone. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void dul(oq* pThis)
    {
        os* data;
        // The slot holds the buffer address as a 64-bit value. Zero means nothing is attached, and
        // then the count is never touched.
        ulong address = (ulong)*(long*)pThis;
        // duu runs only for a non-zero address, and the buffer is freed only when it returns zero,
        // which is when the last reference is dropped.
        if (0 != address && 0 == duu(address))
        {
            // The address is read again from the slot after the count drops, and that value is
            // freed, not the copy taken before.
            data = (os*)*(long*)pThis;
            if (data != null)
                _zwFree((void*)data);
            *(long*)pThis = 0;
        }
    }

    /// <summary> 
    /// Native function to release a reference-counted buffer and free it 
    /// when the last reference is gone. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void dum(ot* pThis)
    {
        ou* data;
        // The slot holds the buffer address as a 64-bit value. Zero means nothing is attached, and
        // then the count is never touched.
        ulong address = (ulong)*(long*)pThis;
        // duw runs only for a non-zero address, and the buffer is freed only when it returns zero,
        // which is when the last reference is dropped.
        if (0 != address && 0 == duw(address))
        {
            data = (ou*)*(long*)pThis;
            if (data != null)
                _zwFree((void*)data);
            *(long*)pThis = 0;
        }
    }

    internal static unsafe ei* dve(ei* pThis, int count, ZcString* source)
    {
        return dvf(pThis, count, source);
    }

    /// <summary> 
    /// Native function to memcopy a pointer array to another pointer array with 
    /// template action done according to bSameBuffer. 
    /// </summary> 
    /// <returns>None</returns> 
    internal static unsafe void dvm(void** pDest, int nBufLen, void** pSource, int nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        // dvp runs before any bytes move, and even when nCount is 0.
        dvp(bSameBuffer, pDest, nBufLen, pSource, nCount);
        if (nCount > 0)
        {
            // Use appropriate assignor 
            if (bSameBuffer)
                dvt((void*)pDest, (ulong)nBufLen * 8, (void*)pSource, (ulong)nCount * 8);
            else
                dvs((void*)pDest, (ulong)nBufLen * 8, (void*)pSource, (ulong)nCount * 8);
        }
    }

    internal static unsafe void dvo([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, ZcDbEvalVariant* pDest, int nBufLen, ZcDbEvalVariant* pSource, int nCount)
    {
    }

    internal static unsafe void dvp([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, void** pDest, int nBufLen, void** pSource, int nCount)
    {
    }

    /// <summary> 
    /// Native function to move memory from a buffer to another buffer, 
    /// memmove is used to handle overlapped regions. 
    /// </summary> 
    /// <returns>Returns zero if successful and a errno type error code on failure.</returns> 
    internal static unsafe int dvt(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        // An empty copy succeeds even if either pointer is null.
        if (_SourceSize == 0)
            // nothing to do 
            return 0;
        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        // If the source is larger than the destination, errno is set to 34 and nothing is written.
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }
        // memmove keeps the copy correct when the two ranges overlap.
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    internal static unsafe void dvz([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, ZcDbBlkParamPropertyDescriptor* pDest, int nBufLen, ZcDbBlkParamPropertyDescriptor* pSource, int nCount)
    {
    }

    /// <summary> 
    /// Native function to create the dynamic block handlers. A handler whose 
    /// construction throws is freed again. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void InitializeDynBlock()
    {
        {
            // Each handler gets 8 bytes. The constructed flag makes sure a handler whose
            // constructor throws is deleted with that same size, while a constructed one is kept
            // and never freed here.
            qb* handler = (qb*)@new(8);
            // If @new returns null, that handler is skipped and the remaining handlers are still
            // created.
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    ean(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            qa* handler = (qa*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    eaj(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pz* handler = (pz*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    eaf(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            py* handler = (py*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    eab(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            px* handler = (px*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dzx(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pw* handler = (pw*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dzt(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pv* handler = (pv*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dzp(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pu* handler = (pu*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dzl(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            ps* handler = (ps*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dzh(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pr* handler = (pr*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dzd(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pq* handler = (pq*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dyz(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pp* handler = (pp*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dyv(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            po* handler = (po*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dyr(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pn* handler = (pn*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dyn(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pm* handler = (pm*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dyj(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pl* handler = (pl*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dyf(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pk* handler = (pk*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dyb(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pj* handler = (pj*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dxx(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pi* handler = (pi*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dxt(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            ph* handler = (ph*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dxp(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pg* handler = (pg*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dxl(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pf* handler = (pf*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dxh(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pe* handler = (pe*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dxd(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pc* handler = (pc*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dwz(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pb* handler = (pb*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dwv(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            pa* handler = (pa*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dwr(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            oz* handler = (oz*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dwn(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
        {
            ox* handler = (ox*)@new(8);
            if (handler != null)
            {
                bool constructed = false;
                try
                {
                    dwj(handler);
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                        delete((void*)handler, 8);
                }
            }
        }
    }

    /// <summary> 
    /// Native function to free a handle.
    /// </summary>
    /// <returns>None</returns> 
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void ebr(dl* pThis)
    {
        // The handle is freed first and then the slot is zeroed, so no stale handle value is left
        // in the holder.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        gchThis.Free();
        *(long*)pThis = 0;
    }

    /// <summary> 
    /// Native function to free a handle.
    /// </summary>
    /// <returns>None</returns> 
    [DebuggerStepThrough()]
    [SecurityCritical()]
    internal static unsafe void ebs(oy* pThis)
    {
        // The handle is freed first and then the slot is zeroed, so no stale handle value is left
        // in the holder.
        IntPtr ip = new IntPtr(*(long*)pThis);
        GCHandle gchThis = (GCHandle)ip;
        gchThis.Free();
        *(long*)pThis = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ebu(ZcMgObjectFactoryBase* pThis)
    {
        return false;
    }

    /// <summary> 
    /// Native function to determine if two objectIds are equal. 
    /// </summary> 
    /// <returns>True if the two ObjectIds are equal; otherwise, false.</returns> 
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ecn(ZcDbObjectId* pThis, ZcDbObjectId* c)
    {
        // Each ObjectId holds its stub pointer in its first 64-bit field. The equality test
        // compares these stubs, not the ids' own addresses.
        ZcDbStub* otherStub = (ZcDbStub*)*(long*)c;
        return c5ObjIdIsEqualTo((ZcDbStub*)*(long*)pThis, otherStub);
    }

    /// <summary> 
    /// Native function to destroy a BSTR by calling the native SysFreeString. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void eco(ATL.CComBSTR* pThis)
    {
        // The BSTR pointer sits in the first field of the wrapper. The wrapper field is not
        // cleared afterwards, so it must not be freed twice.
        SysFreeString((char*)*(long*)pThis);
    }

    /// <summary> 
    /// Native function to clear the variant held by a safe array. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void ecp(COleSafeArray* pThis)
    {
        // The safe array is passed straight to VariantClear as a VARIANT, which depends on it
        // beginning with a VARIANT layout.
        VariantClear((tagVARIANT*)pThis);
    }

    internal static unsafe void ecy(std.qo* pThis)
    {
        ede(pThis);
    }

    internal static unsafe std.qs* ecz(std.qr* pThis)
    {
        return (std.qs*)pThis;
    }

    internal static unsafe void edb(std.qp* pThis)
    {
        edg(pThis);
    }

    internal static unsafe void edc(ATL.qt* pThis)
    {
    }

    /// <summary> 
    /// Native function to allocate storage for _Count property infos; large 
    /// blocks use the aligned allocator. 
    /// </summary> 
    /// <returns>The allocated storage</returns> 
    internal static unsafe ZcadQuickPropertyInfo* edk(std.qs* pThis, ulong _Count)
    {
        // Each element takes 88 bytes, so byteCount is _Count * 88; for example, 3 infos need 264
        // bytes.
        ulong byteCount = _Count * 88;
        // Past this count, _Count * 88 would overflow a ulong and wrap to a small size. Clamping
        // to ulong.MaxValue makes the request too large to succeed instead of returning a short
        // block.
        if (_Count > 209622091746699450)
            byteCount = ulong.MaxValue;
        void* memory;
        // Blocks of 4096 bytes or more go through cvr and smaller ones through @new, so whatever
        // frees this storage must pick the matching path by the same size.
        if (byteCount >= 4096)
            memory = cvr(byteCount);
        else if (byteCount != 0)
            memory = @new(byteCount);
        else
            memory = null;
        return (ZcadQuickPropertyInfo*)memory;
    }

    internal static unsafe void edv(std.qw* pThis)
    {
        edw(pThis);
    }

    internal static unsafe void edy(std.qz* pThis)
    {
        edz((std.re*)pThis);
    }

    internal static unsafe void edz(std.re* pThis)
    {
        // The 40 passed here must stay equal to the node size used by eef.
        delete((void*)*(long*)pThis, 40);
    }

    internal static unsafe std.rf* eec(std.rf* pThis, std.ra* _Pnode, std.rd* _Plist)
    {
        *(long*)pThis = (long)_Pnode;
        return pThis;
    }

    /// <summary> 
    /// Native function to allocate storage for _Count list nodes; large 
    /// blocks use the aligned allocator. 
    /// </summary> 
    /// <returns>The allocated storage</returns> 
    internal static unsafe std.ra* eef(std.rg* pThis, ulong _Count)
    {
        // Each list node takes 40 bytes, the same size that edz passes to delete. For example, 2
        // nodes need 80 bytes.
        ulong byteCount = _Count * 40;
        // Past this count, _Count * 40 would overflow a ulong. Clamping to ulong.MaxValue turns an
        // overflow into an allocation that cannot succeed rather than an undersized one.
        if (_Count > 461168601842738790)
            byteCount = ulong.MaxValue;
        void* memory;
        // From 4096 bytes upward, that is 103 or more nodes, the request goes to cvr; below that
        // it goes to @new.
        if (byteCount >= 4096)
            memory = cvr(byteCount);
        else if (byteCount != 0)
            memory = @new(byteCount);
        else
            memory = null;
        return (std.ra*)memory;
    }

    /// <summary> 
    /// Native function to determine if a double number lies outside a tolerance 
    /// around zero. 
    /// </summary> 
    /// <returns>True if the value is greater than tol or less than -tol; otherwise, false</returns> 
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eem(double x, double tol)
    {
        // Both bounds are strict, so a value exactly equal to tol or -tol counts as inside the
        // tolerance. A NaN value gives false.
        if (x > tol || x < -tol)
            return true;
        return false;
    }

    /// <summary> 
    /// Native function to determine if a double number is zero given a tolerance 
    /// value. 
    /// </summary> 
    /// <returns>True if the value argument differs from zero by no more than the tolerance value; otherwise, false</returns> 
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool een(double x, double tol)
    {
        // This is the exact inverse of eem for ordinary numbers: a value equal to plus or minus
        // tol counts as zero. A NaN fails both comparisons and so is reported as zero.
        if (x > tol || x < -tol)
            return false;
        return true;
    }

    /// <summary> 
    /// Native function to memcopy a string pointer array to another with 
    /// template action done according to bSameBuffer. 
    /// </summary> 
    /// <returns>None</returns> 
    internal static unsafe void eeu(char** pDest, int nBufLen, char** pSource, int nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        // eex runs before any bytes move, and even when nCount is 0.
        eex(bSameBuffer, pDest, nBufLen, pSource, nCount);
        if (nCount > 0)
        {
            // Use appropriate assignor 
            if (bSameBuffer)
                efa((void*)pDest, (ulong)nBufLen * 8, (void*)pSource, (ulong)nCount * 8);
            else
                eez((void*)pDest, (ulong)nBufLen * 8, (void*)pSource, (ulong)nCount * 8);
        }
    }

    internal static unsafe void eew([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDEntry* pDest, int nBufLen, EvnoTec.ZaldeLix.Internal.PlottingServices.ZcPlDSDEntry* pSource, int nCount)
    {
    }

    internal static unsafe void eex([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, char** pDest, int nBufLen, char** pSource, int nCount)
    {
    }

    /// <summary> 
    /// Native function to move memory from a buffer to another buffer, 
    /// memmove is used to handle overlapped regions. 
    /// </summary> 
    /// <returns>Returns zero if successful and a errno type error code on failure.</returns> 
    internal static unsafe int efa(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        // An empty copy succeeds even if either pointer is null.
        if (_SourceSize == 0)
            // nothing to do 
            return 0;
        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        // If the source is larger than the destination, errno is set to 34 and nothing is written.
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        // memmove keeps the copy correct when the two ranges overlap.
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    internal static unsafe void efh(ZcGeBoundBlock2d* pThis)
    {
        gby((ZcGeEntity2d*)pThis);
    }

    internal static unsafe void efk([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, ZcPlPlotConfigInfo* pDest, int nBufLen, ZcPlPlotConfigInfo* pSource, int nCount)
    {
    }

    internal static unsafe void efr(EvnoTec.ZaldeLix.PlottingServices.UnmanagedPlotReactor* pThis)
    {
        geb((ZcPlPlotReactor*)pThis);
    }

    /// <summary> 
    /// Native function to forward the begin-plot notification as a managed event. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void eft(EvnoTec.ZaldeLix.PlottingServices.UnmanagedPlotReactor* pThis, ZcPlPlotProgress* pPlotProgress, EvnoTec.ZaldeLix.PlottingServices.PlotType type)
    {
        // The progress wraps the native pointer, and false is passed as the second argument, so
        // the wrapper does not take over the native object.
        var progress = new EvnoTec.ZaldeLix.PlottingServices.PlotProgress(new IntPtr((void*)pPlotProgress), false);
        var r = new EvnoTec.ZaldeLix.PlottingServices.BeginPlotEventArgs(progress, type);
        // Raise the event 
        new EvnoTec.ZaldeLix.PlottingServices.PlotReactorManager().raise_BeginPlot(null, r);
    }

    /// <summary> 
    /// Native function to forward the begin-document notification as a managed event. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void efu(EvnoTec.ZaldeLix.PlottingServices.UnmanagedPlotReactor* pThis, ZcPlPlotInfo* plotInfo, char* pDocname, int nCopies, [MarshalAs(UnmanagedType.U1)] bool bPlotToFile, char* pFilename)
    {
        // The plot info wraps the native pointer, and false is passed as the second argument, so
        // the wrapper does not take over the native object.
        var info = new EvnoTec.ZaldeLix.PlottingServices.PlotInfo(new IntPtr((void*)plotInfo), false);
        var pc = new String(pDocname);
        var ps = new String(pFilename);
        var r = new EvnoTec.ZaldeLix.PlottingServices.BeginDocumentEventArgs(info, pc, nCopies, bPlotToFile, ps);
        // Raise the event 
        new EvnoTec.ZaldeLix.PlottingServices.PlotReactorManager().raise_BeginDocument(null, r);
    }

    /// <summary> 
    /// Native function to forward the begin-page notification as a managed event. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void efv(EvnoTec.ZaldeLix.PlottingServices.UnmanagedPlotReactor* pThis, ZcPlPlotPageInfo* pageInfo, ZcPlPlotInfo* plotInfo, [MarshalAs(UnmanagedType.U1)] bool bLastPage)
    {
        var info = new EvnoTec.ZaldeLix.PlottingServices.PlotInfo(new IntPtr((void*)plotInfo), false);
        // The page and plot infos wrap the native pointers, and false is passed as the second
        // argument, so the wrappers do not take over the native objects.
        var r = new EvnoTec.ZaldeLix.PlottingServices.BeginPageEventArgs(new EvnoTec.ZaldeLix.PlottingServices.PlotPageInfo(new IntPtr((void*)pageInfo), false), info, bLastPage);
        // Raise the event 
        new EvnoTec.ZaldeLix.PlottingServices.PlotReactorManager().raise_BeginPage(null, r);
    }

    /// <summary> 
    /// Native function to forward the end-page notification as a managed event. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void efw(EvnoTec.ZaldeLix.PlottingServices.UnmanagedPlotReactor* pThis, ZcPlPlotProgress.SheetCancelStatus status)
    {
        // The native status is cast directly to the managed enum, so the two enums must keep the
        // same numeric values.
        var r = new EvnoTec.ZaldeLix.PlottingServices.EndPageEventArgs((EvnoTec.ZaldeLix.PlottingServices.SheetCancelStatus)status);
        // Raise the event 
        new EvnoTec.ZaldeLix.PlottingServices.PlotReactorManager().raise_EndPage(null, r);
    }

    /// <summary> 
    /// Native function to forward the end-document notification as a managed event. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void efx(EvnoTec.ZaldeLix.PlottingServices.UnmanagedPlotReactor* pThis, ZcPlPlotProgress.PlotCancelStatus status)
    {
        // The native status is cast directly to the managed enum, so the two enums must keep the
        // same numeric values.
        var r = new EvnoTec.ZaldeLix.PlottingServices.EndDocumentEventArgs((EvnoTec.ZaldeLix.PlottingServices.PlotCancelStatus)status);
        // Raise the event 
        new EvnoTec.ZaldeLix.PlottingServices.PlotReactorManager().raise_EndDocument(null, r);
    }

    /// <summary> 
    /// Native function to forward the end-plot notification as a managed event. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void efy(EvnoTec.ZaldeLix.PlottingServices.UnmanagedPlotReactor* pThis, ZcPlPlotProgress.PlotCancelStatus status)
    {
        // The native status is cast directly to the managed enum, so the two enums must keep the
        // same numeric values.
        var r = new EvnoTec.ZaldeLix.PlottingServices.EndPlotEventArgs((EvnoTec.ZaldeLix.PlottingServices.PlotCancelStatus)status);
        // Raise the event 
        new EvnoTec.ZaldeLix.PlottingServices.PlotReactorManager().raise_EndPlot(null, r);
    }

    /// <summary> 
    /// Native function to forward the plot-cancelled notification as a managed event. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void efz(EvnoTec.ZaldeLix.PlottingServices.UnmanagedPlotReactor* pThis)
    {
        var r = new System.EventArgs();
        // Raise the event 
        new EvnoTec.ZaldeLix.PlottingServices.PlotReactorManager().raise_PlotCancelled(null, r);
    }

    /// <summary> 
    /// Native function to forward the page-cancelled notification as a managed event. 
    /// </summary>
    /// <returns>None</returns> 
    internal static unsafe void ega(EvnoTec.ZaldeLix.PlottingServices.UnmanagedPlotReactor* pThis)
    {
        var r = new System.EventArgs();
        // Raise the event 
        new EvnoTec.ZaldeLix.PlottingServices.PlotReactorManager().raise_PageCancelled(null, r);
    }

    internal static unsafe void egi([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, ZcNameValuePair* pDest, int nBufLen, ZcNameValuePair* pSource, int nCount)
    {
    }

    internal static unsafe void egw([MarshalAs(UnmanagedType.U1)] bool bSameBuffer, ZcDMMResourceInfo* pDest, int nBufLen, ZcDMMResourceInfo* pSource, int nCount)
    {
    }

    internal static unsafe void ehb(Zc3dDwfNavTreeNode* pThis)
    {
    }

    /// <summary> 
    /// Native function to memcopy a Zc3dDwfNavTreeNode pointer array to another with 
    /// template action done according to bSameBuffer. 
    /// </summary> 
    /// <returns>None</returns> 
    internal static unsafe void ehs(Zc3dDwfNavTreeNode** pDest, int nBufLen, Zc3dDwfNavTreeNode** pSource, int nCount, [MarshalAs(UnmanagedType.U1)] bool bSameBuffer)
    {
        // ehx runs before any bytes move, and even when nCount is 0.
        ehx(bSameBuffer, pDest, nBufLen, pSource, nCount);
        if (nCount > 0)
        {
            // Use appropriate assignor 
            if (bSameBuffer)
                eig((void*)pDest, (ulong)nBufLen * 8, (void*)pSource, (ulong)nCount * 8);
            else
                eif((void*)pDest, (ulong)nBufLen * 8, (void*)pSource, (ulong)nCount * 8);
        }
    }
}

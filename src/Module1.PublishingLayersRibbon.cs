internal unsafe partial class Module1 {
    internal static unsafe void ehx([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSameBuffer, Zc3dDwfNavTreeNode** pDest, int nBufLen, Zc3dDwfNavTreeNode** pSource, int nCount) {
    }

    /// <summary>
    /// Copies nCount ints from pSource into pDest, which holds nBufLen ints. Both counts are turned
    /// into byte sizes by multiplying by 4 in ulong. Example: nBufLen 10 and nCount 3 give a
    /// 40-byte destination and a 12-byte source. When nCount is zero or negative, nothing is
    /// copied. When bSameBuffer is set, the copy goes to eig, which uses memmove, so overlapping
    /// ranges in one buffer are copied correctly. Other calls go to eif.
    /// </summary>
    internal static unsafe void ehy(int* pDest, int nBufLen, int* pSource, int nCount, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSameBuffer) {
        // eic has an empty body, so this call neither checks nor changes any argument. All
        // checking happens in the copy routine chosen below.
        eic(bSameBuffer, pDest, nBufLen, pSource, nCount);
        if (nCount > 0) {
            if (bSameBuffer) {
                eig((void*)pDest, (ulong)nBufLen * 4ul, (void*)pSource, (ulong)nCount * 4ul);
            } else {
                eif((void*)pDest, (ulong)nBufLen * 4ul, (void*)pSource, (ulong)nCount * 4ul);
            }
        }
    }

    internal static unsafe void eic([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSameBuffer, int* pDest, int nBufLen, int* pSource, int nCount) {
    }

    /// <summary>
    /// Copies bytes after checks made in a fixed order, and returns 0 on success or an errno value.
    /// A zero _SourceSize returns 0 before either pointer is looked at, so null pointers are
    /// accepted for an empty copy. A null destination or source sets errno to EINVAL (22). A
    /// destination smaller than the source sets ERANGE (34). Each failure calls
    /// _invalid_parameter_noinfo and copies nothing. Example: an 8-byte destination and a 12-byte
    /// source return 34.
    /// </summary>
    internal static unsafe int eig(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize) {
        if (_SourceSize == 0ul) {
            return 0;
        }
        if (_Destination == null) {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_Source == null) {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_DestinationSize < _SourceSize) {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }
        // memmove handles overlapping ranges, which is why ehy can use this path when source and
        // destination share one buffer.
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// The first 8 bytes of *a hold the IntPtr of a GCHandle. This reads the handle's target and
    /// casts it to PublishEventConnection, so a target of any other type throws
    /// InvalidCastException. The slot must first be filled by ejg. After ejf sets it to zero,
    /// converting the zero IntPtr to a GCHandle throws InvalidOperationException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe EvnoTec.ZaldeLix.Publishing.PublishEventConnection ejd(rt* a) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        return (EvnoTec.ZaldeLix.Publishing.PublishEventConnection)d.Target;
    }

    /// <summary>
    /// Replaces the target of the handle already stored in *a instead of allocating a new one. The
    /// slot keeps the same handle value and no extra handle is created. Returns a.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe rt* eje(rt* a, EvnoTec.ZaldeLix.Publishing.PublishEventConnection t) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        d.Target = (object)t;
        return a;
    }

    /// <summary>
    /// Frees the handle, then sets the slot to zero, so the target is no longer kept alive through
    /// it and later reads see 0 rather than a freed handle value. Call this once for each handle
    /// that ejg allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void ejf(rt* a) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        d.Free();
        *(long*)a = 0L;
    }

    /// <summary>
    /// Allocates a normal, strong GCHandle with a null target and writes its pointer into the first
    /// 8 bytes of *a. This must run before eje or ejd touch the slot. eje later sets the real
    /// target without allocating again.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe rt* ejg(rt* a) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(void**)a = b.ToPointer();
        return a;
    }

    /// <summary>
    /// Uses the same slot layout as eje, but for a Publisher target. The handle in *a must come
    /// from ejj, and it stays the same handle after the target changes.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ru* ejh(ru* a, EvnoTec.ZaldeLix.Publishing.Publisher t) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        d.Target = (object)t;
        return a;
    }

    /// <summary>
    /// Releases the Publisher handle stored in *a and sets the slot to zero; pairs with ejj.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void eji(ru* a) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        d.Free();
        *(long*)a = 0L;
    }

    /// <summary>
    /// Creates the empty handle that ejh later fills with a Publisher and eji later frees.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ru* ejj(ru* a) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(void**)a = b.ToPointer();
        return a;
    }

    /// <summary>
    /// These UI reactor callbacks have empty bodies, so neither the reactor nor the info pointers
    /// are read or changed.
    /// </summary>
    internal static unsafe void ejm(ZcPublishUIReactor* a, IUnknown** A_0, ZcPublishUIReactorInfo* A_1) {
    }

    internal static unsafe void ejn(ZcPublishUIReactor* a, IUnknown** A_0, ZcPublishUIReactorInfo* A_1) {
    }

    internal static unsafe void ejo(ZcPublishUIReactor* a, char* A_0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_1) {
    }

    internal static unsafe void ejp(ZcPublishUIReactor* a, IUnknown** A_0, ZcPublishUIReactorInfo* A_1) {
    }

    internal static unsafe void ejq(ZcPublishUIReactor* a, char* A_0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_1) {
    }

    internal static unsafe void ejr(ZcPublishUIReactor* a, char* A_0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_1) {
    }

    /// <summary>
    /// These publish reactor callbacks also have empty bodies; none of the job, sheet, aggregation
    /// or reactor info is read.
    /// </summary>
    internal static unsafe void eju(ZcPublishReactor* a, ZcPublishBeforeJobInfo* A_0) {
    }

    internal static unsafe void ejv(ZcPublishReactor* a, ZcPublishBeginJobInfo* A_0) {
    }

    internal static unsafe void ejw(ZcPublishReactor* a, ZcPublishSheetInfo* A_0) {
    }

    internal static unsafe void ejx(ZcPublishReactor* a, ZcPublishAggregationInfo* A_0) {
    }

    internal static unsafe void ejy(ZcPublishReactor* a, ZcPublishReactorInfo* A_0) {
    }

    internal static unsafe void ejz(ZcPublishReactor* a, ZcPublishReactorInfo* A_0) {
    }

    internal static unsafe void eka(ZcPublishReactor* a, ZcPublishReactorInfo* A_0) {
    }

    internal static unsafe void ekb(ZcPublishReactor* a, ZcPublishReactorInfo* A_0) {
    }

    internal static unsafe void eke(ZcDMMReactor* a, ZcDMMSheetReactorInfo* A_0) {
    }

    internal static unsafe void ekf(ZcDMMReactor* a, ZcDMMEntityReactorInfo* A_0) {
    }

    internal static unsafe void ekg(ZcDMMReactor* a, ZcDMMEntityReactorInfo* A_0) {
    }

    internal static unsafe void ekh(ZcDMMReactor* a, ZcDMMSheetReactorInfo* A_0) {
    }

    /// <summary>
    /// Passes the 48-byte node whose pointer is stored in the first field of *a to elb for release.
    /// The stored pointer is left as it is, so it must not be used afterwards.
    /// </summary>
    internal static unsafe void eko(std.sa* a) {
        elb((std.sd*)a, *(std.sc**)a);
    }

    /// <summary>
    /// Points the value at *a to _Pnode; _Plist is never read. Returns a.
    /// </summary>
    internal static unsafe std.se* ekw(std.se* a, std.sc* _Pnode, std.sb* _Plist) {
        *(std.sc**)a = _Pnode;
        return a;
    }

    internal static unsafe std.sc* ekz(std.sd* a, ulong _Count) {
        ulong b = _Count * 48ul;
        if (384307168202282325ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (std.sc*)d;
    }

    internal static unsafe void elb(std.sd* _Al, std.sc* _Ptr) {
        delete((void*)_Ptr, 48ul);
    }

    /// <summary>
    /// Frees one node for the container at *a by passing a reinterpreted pointer to elb.
    /// </summary>
    internal static unsafe void elg(std.sa* a, std.sc* _Pnode) {
        elb((std.sd*)a, _Pnode);
    }

    /// <summary>
    /// Does the same one-node release as elg, for a node reached through a std.rx pointer.
    /// </summary>
    internal static unsafe void eli(std.rx* a, std.sc* _Newnode) {
        elb((std.sd*)a, _Newnode);
    }

    /// <summary>
    /// The first field of *a owns a resbuf chain, which is released with zcutRelRb only when it is
    /// non-null, so an empty wrapper is accepted. The field is not reset, so any pointer obtained
    /// earlier from elo must not be used after this.
    /// </summary>
    internal static unsafe void eln(Point3dCollectionToResbuf* a) {
        resbuf* b = *(resbuf**)a;
        if (b != null) {
            zcutRelRb(b);
        }
    }

    /// <summary>
    /// Returns the stored resbuf pointer without passing on ownership; eln still releases it.
    /// </summary>
    internal static unsafe resbuf* elo(Point3dCollectionToResbuf* a) {
        return *(resbuf**)a;
    }

    internal static unsafe void ema(ZcEdUIContext* a) {
    }

    /// <summary>
    /// Reads the GCHandle stored in *a and returns its target as a ContextMenuExtension; emk does
    /// exactly the same. The slot must hold a live handle from emn.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe EvnoTec.ZaldeLix.Windows.ContextMenuExtension emj(sj* a) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        return (EvnoTec.ZaldeLix.Windows.ContextMenuExtension)d.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EvnoTec.ZaldeLix.Windows.ContextMenuExtension emk(sj* a) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        return (EvnoTec.ZaldeLix.Windows.ContextMenuExtension)d.Target;
    }

    /// <summary>
    /// Sets the target of the existing handle in *a; the handle value stays the same and nothing is
    /// allocated.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe sj* eml(sj* a, EvnoTec.ZaldeLix.Windows.ContextMenuExtension t) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        d.Target = (object)t;
        return a;
    }

    /// <summary>
    /// Frees the handle from emn and sets the slot to zero, so a later emj or emk on this slot
    /// throws.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void emm(sj* a) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        d.Free();
        *(long*)a = 0L;
    }

    /// <summary>
    /// Allocates the strong, null-target handle that eml fills and emm frees.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe sj* emn(sj* a) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(void**)a = b.ToPointer();
        return a;
    }

    /// <summary>
    /// Follows the same handle-slot pattern for a System.Type: emq allocates, emp sets the target,
    /// and this method reads it and casts it.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Type emo(dl* a) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        return (System.Type)d.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe dl* emp(dl* a, System.Type t) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        d.Target = (object)t;
        return a;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe dl* emq(dl* a) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(void**)a = b.ToPointer();
        return a;
    }

    /// <summary>
    /// Forwards to ems, which deletes the 24-byte block whose pointer is in the first field.
    /// </summary>
    internal static unsafe void emr(std.sk* a) {
        ems((std.sl*)a);
    }

    internal static unsafe void ems(std.sl* a) {
        delete(*(void**)a, 24ul);
    }

    /// <summary>
    /// Frees the given node directly; *a is not read.
    /// </summary>
    internal static unsafe void emt(std.sk* a, std.sm* _Pnode) {
        delete((void*)_Pnode, 24ul);
    }

    internal static unsafe std.sm* emw(std.sn* a, ulong _Count) {
        ulong b = _Count * 24ul;
        if (768614336404564650ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (std.sm*)d;
    }

    /// <summary>
    /// Runs enj only when the first 8 bytes of *a are nonzero, so an empty holder is skipped. enf,
    /// eng, enh and eoo use the same guard with their own cleanup routine.
    /// </summary>
    internal static unsafe void ene(sr* a) {
        if (*(long*)a != 0L) {
            enj((sw*)a);
        }
    }

    internal static unsafe void enf(st* a) {
        if (*(long*)a != 0L) {
            enk((ta*)a);
        }
    }

    internal static unsafe void eng(su* a) {
        if (*(long*)a != 0L) {
            enl((tb*)a);
        }
    }

    internal static unsafe void enh(sv* a) {
        if (*(long*)a != 0L) {
            enm((tc*)a);
        }
    }

    /// <summary>
    /// Rounds to the nearest whole number, with halves going up. Floor gives the lower whole
    /// number, and the fraction x minus that value decides whether to add 1. Example: 2.5 gives 3;
    /// -2.5 gives -2 (floor -3, fraction 0.5); -2.6 gives -3 (fraction 0.4). A NaN input fails the
    /// comparison and comes back as NaN.
    /// </summary>
    internal static double enr(double x) {
        double a = System.Math.Floor(x);
        double b;
        if (x - a >= 0.5) {
            b = a + 1d;
        } else {
            b = a;
        }
        return b;
    }

    /// <summary>
    /// Reinterprets the layer table as its symbol table base and passes it, with every other
    /// argument, to fvu. fvu's status is returned unchanged.
    /// </summary>
    internal static unsafe Zcad.ErrorStatus enu(ZcDbLayerTable* a, char* entryName, ZcDbObjectId* recordId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool getErasedRecord) {
        return fvu((ZcDbSymbolTable*)a, entryName, recordId, getErasedRecord);
    }

    internal static unsafe void enx(WritableZcDbObject* a) {
        enz(a);
    }

    /// <summary>
    /// Each of the four layer filter variants below is reinterpreted as ZcLyLayerFilter and passed
    /// to the same routine, gge.
    /// </summary>
    internal static unsafe void eoc(ZcLyInUseFilter* a) {
        gge((ZcLyLayerFilter*)a);
    }

    internal static unsafe void eoe(ZcLyXrefFilter* a) {
        gge((ZcLyLayerFilter*)a);
    }

    internal static unsafe void eog(ZcLyXrefOverrideFilter* a) {
        gge((ZcLyLayerFilter*)a);
    }

    internal static unsafe void eoi(ZcLyNonXrefFilter* a) {
        gge((ZcLyLayerFilter*)a);
    }

    /// <summary>
    /// Shares enk with enf; only the holder type differs.
    /// </summary>
    internal static unsafe void eoo(tf* a) {
        if (*(long*)a != 0L) {
            enk((ta*)a);
        }
    }

    internal static unsafe void epc(ti* a) {
        epe(a);
    }

    internal static unsafe void epd(tj* a) {
        epg(a);
    }

    /// <summary>
    /// Opens a document named by the invariant-culture string form of data, so the conversion is
    /// the same under any locale. A null argument does nothing. The second argument to Open is
    /// always false.
    /// </summary>
    internal static void epp(object data) {
        if (null != data) {
            EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.Open(System.Convert.ToString(data, (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture), false);
        }
    }

    /// <summary>
    /// Takes untyped pointers so it fits where a comparison callback over void pointers is
    /// expected. Both pointers are treated as ZcString and compared by fjl, whose result is
    /// returned unchanged.
    /// </summary>
    internal static unsafe int compZcString(void* pSrc, void* pCmp) {
        return fjl((ZcString*)pSrc, (ZcString*)pCmp);
    }

    /// <summary>
    /// Asks cvg for a position using A_0 and A_1. A result of -1 returns false without calling eou.
    /// Any other value is passed to eou, and the method returns true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool epr(ei* a, ZcString* A_0, int A_1) {
        int b = cvg(a, A_0, A_1);
        if (b == -1) {
            return false;
        }
        eou(a, b);
        return true;
    }

    /// <summary>
    /// Truncates toward zero. Inside the int range the value goes through an int cast, so 3.7 gives
    /// 3 and -3.7 gives -3. Above int.MaxValue Floor is used, and below int.MinValue Ceiling is
    /// used. For those signs both also move toward zero and avoid an int cast that would not fit.
    /// Example: 2147483647.5 is above the limit and gives 2147483647.
    /// </summary>
    internal static unsafe double epv(double* f) {
        double a = *f;
        if (a > 2.147483647e+09) {
            return System.Math.Floor(a);
        }
        if (a < -2.147483648e+09) {
            return System.Math.Ceiling(a);
        }
        return (int)a;
    }

    /// <summary>
    /// Uses the same nonzero guard as ene, calling eqt.
    /// </summary>
    internal static unsafe void eqa(tp* a) {
        if (*(long*)a != 0L) {
            eqt((tz*)a);
        }
    }

    /// <summary>
    /// Passes the 64-byte node whose pointer is the first field of *a to eqr for release.
    /// </summary>
    internal static unsafe void eqc(std.tv* a) {
        eqr((std.tx*)a, *(std.tt**)a);
    }

    /// <summary>
    /// Stores _Pnode in *a; _Plist is not read.
    /// </summary>
    internal static unsafe std.tw* eqh(std.tw* a, std.tt* _Pnode, std.tu* _Plist) {
        *(std.tt**)a = _Pnode;
        return a;
    }

    internal static unsafe std.tt* eqo(std.tx* a, ulong _Count) {
        ulong b = _Count * 64ul;
        if (288230376151711743ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (std.tt*)d;
    }

    /// <summary>
    /// Forwards to eqs with a fixed third argument of 0.
    /// </summary>
    internal static unsafe int eqq(cd* a, ZcDbObjectId* A_0) {
        return eqs(a, A_0, 0);
    }

    /// <summary>
    /// Deletes with size 64, which matches a one-node block from eqo.
    /// </summary>
    internal static unsafe void eqr(std.tx* _Al, std.tt* _Ptr) {
        delete((void*)_Ptr, 64ul);
    }

    internal static unsafe void eqw(std.ts* a, std._Not_a_node_tag A_0) {
    }

    internal static unsafe void erd(std.tv* a, std.tt* _Pnode) {
        eqr((std.tx*)a, _Pnode);
    }

    /// <summary>
    /// Passes the ribbon reactor to ghj as its ZcDbDatabaseReactor base.
    /// </summary>
    internal static unsafe void ern(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdataDbReactor* a) {
        ghj((ZcDbDatabaseReactor*)a);
    }

    /// <summary>
    /// Reads the current block editor from ApplicationServices.Application.UIBindings, while erw
    /// and erx read from RibbonUpdataEngine.UIBindings. When no block editor is bound the call does
    /// nothing. Otherwise the visibility flag, state index, states buffer and nBufLen are passed on
    /// unchanged. a is not used.
    /// </summary>
    internal static unsafe void erv(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bHasVisibilityParameter, int nCurrentStateIndex, char** pStatesListBuf, uint nBufLen) {
        EvnoTec.ZaldeLix.Windows.Data.BlockEditorPropertyInfo a2 =
            EvnoTec.ZaldeLix.ApplicationServices.Application.UIBindings.BindingInfo.CurrentBlockEditor;
        if (null != a2) {
            a2.updateBEditorVisibilityPanel(bHasVisibilityParameter, nCurrentStateIndex, pStatesListBuf, nBufLen);
        }
    }

    /// <summary>
    /// Passes nMode to the current block editor's context tab; skipped when no block editor is
    /// bound.
    /// </summary>
    internal static unsafe void erw(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, int nMode) {
        EvnoTec.ZaldeLix.Windows.Data.BlockEditorPropertyInfo a2 =
            EvnoTec.ZaldeLix.Windows.Data.RibbonUpdataEngine.UIBindings.BindingInfo.CurrentBlockEditor;
        if (null != a2) {
            a2.updateBEditContextTab(nMode);
        }
    }

    /// <summary>
    /// Sets the array tab update flag on the current array binding; does nothing when none is
    /// bound.
    /// </summary>
    internal static unsafe void erx(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bNeedUpdate) {
        EvnoTec.ZaldeLix.Windows.Data.ArrayPropertyInfo a2 =
            EvnoTec.ZaldeLix.Windows.Data.RibbonUpdataEngine.UIBindings.BindingInfo.CurrentArray;
        if (null != a2) {
            a2.setNeedUpdateArrayTab(bNeedUpdate);
        }
    }

    /// <summary>
    /// Offers a native window message first to WPF, then to the ribbon. The uint wParam and lParam
    /// are widened to 64-bit IntPtr values and packed with hWnd into a MSG. If
    /// ComponentDispatcher.RaiseThreadMessage reports it handled, true is returned at once.
    /// Otherwise ComponentManager.ProcessKey is asked only when the ribbon control exists and is
    /// enabled. In every other case the result is false, which leaves the message to the caller.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ery(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, uint msg, uint wParam, uint lParam, HWND__* hWnd) {
        nint a3;
        nint a4;
        nint a5 = new System.IntPtr((void*)hWnd);
        a4 = new System.IntPtr((long)lParam);
        a3 = new System.IntPtr((long)wParam);
        System.Windows.Interop.MSG b;
        b = default(System.Windows.Interop.MSG);
        b.hwnd = a5;
        b.wParam = a3;
        b.lParam = a4;
        b.message = (int)msg;
        if (System.Windows.Interop.ComponentDispatcher.RaiseThreadMessage(ref b)) {
            return true;
        }
        if (EvnoTec.ZaldeLix.Windows.Data.RibbonUpdataEngine.RibbonControl != null &&
            EvnoTec.ZaldeLix.Windows.Data.RibbonUpdataEngine.RibbonControl.IsEnabled) {
            return EvnoTec.Windows.ComponentManager.ProcessKey(msg, a3, a4, a5);
        }
        return false;
    }

    /// <summary>
    /// Passes the tab extension manager to addOptionsDlgTab; a is unused.
    /// </summary>
    internal static unsafe void esa(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, CZdUiTabExtensionManager* manager) {
        EvnoTec.ZaldeLix.ApplicationServices.Application.addOptionsDlgTab(manager);
    }

    /// <summary>
    /// Instance() is called twice, once for the null check and once to fire, so FireWindowSized
    /// runs only while an event manager exists.
    /// </summary>
    internal static unsafe void esc(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, HWND__* hWnd, int iType, int x, int y) {
        if (EvnoTec.ZaldeLix.Internal.Reactors.ApplicationEventManager.Instance() != null) {
            EvnoTec.ZaldeLix.Internal.Reactors.ApplicationEventManager.Instance().FireWindowSized(hWnd, iType, x, y);
        }
    }

    /// <summary>
    /// Records an Add modification for the given database, handle, parent node, name and new state.
    /// ese is identical except that it records Remove.
    /// </summary>
    internal static unsafe void esd(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, ZcDbDatabase* pDb, ZcString* handle, ZcString* parentNode, ZcString* name, ZcString* newState) {
        EvnoTec.ZaldeLix.Internal.IFC.IFCServices.CollectModificationRecordNew(pDb, handle, parentNode, name, newState, EvnoTec.ZaldeLix.Internal.IFC.IFCModificationRecord.ModificationAction.Add);
    }

    internal static unsafe void ese(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, ZcDbDatabase* pDb, ZcString* handle, ZcString* parentNode, ZcString* name, ZcString* newState) {
        EvnoTec.ZaldeLix.Internal.IFC.IFCServices.CollectModificationRecordNew(pDb, handle, parentNode, name, newState, EvnoTec.ZaldeLix.Internal.IFC.IFCModificationRecord.ModificationAction.Remove);
    }

    /// <summary>
    /// Marks the layer combo for update when a common property binding exists.
    /// </summary>
    internal static unsafe void esf(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bUpdate) {
        EvnoTec.ZaldeLix.Windows.Data.CommonPropertyInfo a2 = EvnoTec.ZaldeLix.ApplicationServices.Application.UIBindings.BindingInfo.CommonProperty;
        if (a2 != null) {
            a2.SetNeedUpdateLayerCombo(bUpdate);
        }
    }

    /// <summary>
    /// Passes the box, plane and adjust statuses to the view binding; skipped when no view binding
    /// exists.
    /// </summary>
    internal static unsafe void esg(EvnoTec.ZaldeLix.Windows.Data.RibbonUpdata* a, int iBoxStatus, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bPlaneStatus, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bAdjustStatus) {
        EvnoTec.ZaldeLix.Windows.Data.ViewPropertyInfo a2 = EvnoTec.ZaldeLix.ApplicationServices.Application.UIBindings.BindingInfo.ViewProperty;
        if (a2 != null) {
            a2.updateRenderSectionRibbonStatus(iBoxStatus, bPlaneStatus, bAdjustStatus);
        }
    }

    /// <summary>
    /// Returns true exactly when fjl returns 0 for the ZcString and the narrow string.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool esj(ZcString* a, sbyte* A_0) {
        return fjl(a, A_0) == 0;
    }

    /// <summary>
    /// Calls eun only when the first field is nonzero.
    /// </summary>
    internal static unsafe void eso(uq* a) {
        if (*(long*)a != 0L) {
            eun((vn*)a);
        }
    }

    internal static unsafe void esp(std.ur* a) {
        esw(a);
    }

    internal static unsafe void esr(std.ut* a) {
        esz(a);
    }

    /// <summary>
    /// Forwards to esx, which deletes the 56-byte block held in the first field. esv does the same
    /// through eta with 32 bytes.
    /// </summary>
    internal static unsafe void esu(std.uv* a) {
        esx((std.ux*)a);
    }

    internal static unsafe void esv(std.uw* a) {
        eta((std.va*)a);
    }

    /// <summary>
    /// The size 56 matches one element from euz.
    /// </summary>
    internal static unsafe void esx(std.ux* a) {
        delete(*(void**)a, 56ul);
    }

    /// <summary>
    /// The size 32 matches one element from evb.
    /// </summary>
    internal static unsafe void eta(std.va* a) {
        delete(*(void**)a, 32ul);
    }

    /// <summary>
    /// Only reinterprets the pointer; the address is returned unchanged. etg does the same.
    /// </summary>
    internal static unsafe std.ve* etc(std.vc* a) {
        return (std.ve*)a;
    }

    internal static unsafe std.vh* etg(std.vg* a) {
        return (std.vh*)a;
    }

    /// <summary>
    /// Returns 2305843009213693951, the largest count of 8-byte elements whose byte size fits in a
    /// ulong. This is the same bound etz and eub check. a is not read; etw and exk return the same
    /// value.
    /// </summary>
    internal static unsafe ulong ets(std.ur* a) {
        return 2305843009213693951ul;
    }

    internal static unsafe ulong etw(std.ut* a) {
        return 2305843009213693951ul;
    }

    internal static unsafe std.uf* etz(std.ve* a, ulong _Count) {
        ulong b = _Count * 8ul;
        if (2305843009213693951ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (std.uf*)d;
    }

    internal static unsafe std.ug* eub(std.vh* a, ulong _Count) {
        ulong b = _Count * 8ul;
        if (2305843009213693951ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (std.ug*)d;
    }

    /// <summary>
    /// Stores _Pnode in *a and ignores _Plist; eud does the same for its node type.
    /// </summary>
    internal static unsafe std.ue* euc(std.ue* a, std.vf* _Pnode, std.vj* _Plist) {
        *(std.vf**)a = _Pnode;
        return a;
    }

    internal static unsafe std.ud* eud(std.ud* a, std.vi* _Pnode, std.vl* _Plist) {
        *(std.vi**)a = _Pnode;
        return a;
    }

    /// <summary>
    /// The two default values only select eur's overload for plain pointer ranges and carry no
    /// data. The range from _First up to _Last and the _Dest pointer are passed on, and eur's
    /// result is returned. eug and exp forward the same way.
    /// </summary>
    internal static unsafe std.uf* euf(std.uf* _First, std.uf* _Last, std.uf* _Dest, std.ve* _Al) {
        std._Unused_parameter a = default(std._Unused_parameter);
        std._General_ptr_iterator_tag b = default(std._General_ptr_iterator_tag);
        return eur(_First, _Last, _Dest, _Al, b, a);
    }

    internal static unsafe std.ug* eug(std.ug* _First, std.ug* _Last, std.ug* _Dest, std.vh* _Al) {
        std._Unused_parameter a = default(std._Unused_parameter);
        std._General_ptr_iterator_tag b = default(std._General_ptr_iterator_tag);
        return eus(_First, _Last, _Dest, _Al, b, a);
    }

    /// <summary>
    /// Reads the string held by the handle in *a. vr slots follow this order: ewi allocates, eui
    /// sets the target, euj frees.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe string euh(vr* a) {
        nint a2 = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle b = (System.Runtime.InteropServices.GCHandle)a2;
        return (string)b.Target;
    }

    /// <summary>
    /// Sets the string target of the existing handle without allocating a new one.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe vr* eui(vr* a, string t) {
        nint a2 = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle b = (System.Runtime.InteropServices.GCHandle)a2;
        b.Target = (object)t;
        return a;
    }

    /// <summary>
    /// Frees the string handle and sets the slot to zero, so it cannot be read again through euh.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void euj(vr* a) {
        nint a2 = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle b = (System.Runtime.InteropServices.GCHandle)a2;
        b.Free();
        *(long*)a = 0L;
    }

    internal static unsafe void eut(std.vu* a) {
    }

    internal static unsafe void euu(std.vv* a) {
    }

    internal static unsafe std.vf* euz(std.vk* a, ulong _Count) {
        ulong b = _Count * 56ul;
        if (329406144173384850ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (std.vf*)d;
    }

    internal static unsafe std.vi* evb(std.vm* a, ulong _Count) {
        ulong b = _Count * 32ul;
        if (576460752303423487ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (std.vi*)d;
    }

    /// <summary>
    /// Converts _Plist to std.uj and passes it, with a and the caller's slot b, to ewe. b is
    /// returned so the caller gets back the slot it supplied. ewd does the same through std.uk and
    /// ewf.
    /// </summary>
    internal static unsafe std.uh* ewb(std.up* a, std.uh* b, std.uh _Plist) {
        std.uj d = _Plist;
        ewe(a, b, d);
        return b;
    }

    internal static unsafe std.ui* ewd(std.uo* a, std.ui* b, std.ui _Plist) {
        std.uk d = _Plist;
        ewf(a, b, d);
        return b;
    }

    /// <summary>
    /// Allocates the strong, null-target string handle that eui later fills.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe vr* ewi(vr* a) {
        System.IntPtr b = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(void**)a = b.ToPointer();
        return a;
    }

    /// <summary>
    /// Returns a fixed constant whatever a points to; a is not read.
    /// </summary>
    internal static unsafe ulong ewl(std.dm* a) {
        return 9223372036854775806ul;
    }

    internal static unsafe char* ewn(std.ef* a, ulong _Count) {
        ulong b = _Count * 2ul;
        if (9223372036854775807ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (char*)d;
    }

    internal static unsafe void ewq(std.dr._Bxty* a) {
    }

    internal static unsafe void ewr(std.dp* a) {
    }

    internal static unsafe void ewv(std.wc* a) {
        ewy(a);
    }

    /// <summary>
    /// Forwards to ewz, which deletes the 24-byte block in the first field. exh frees a given node
    /// with the same size, which matches one element from eye.
    /// </summary>
    internal static unsafe void ewx(std.wf* a) {
        ewz((std.wg*)a);
    }

    internal static unsafe void ewz(std.wg* a) {
        delete(*(void**)a, 24ul);
    }

    /// <summary>
    /// Only reinterprets the pointer; the address is unchanged.
    /// </summary>
    internal static unsafe std.wk* exb(std.wj* a) {
        return (std.wk*)a;
    }

    internal static unsafe void exh(std.wf* a, std.wl* _Pnode) {
        delete((void*)_Pnode, 24ul);
    }

    internal static unsafe ulong exk(std.wc* a) {
        return 2305843009213693951ul;
    }

    internal static unsafe std.vy* exn(std.wk* a, ulong _Count) {
        ulong b = _Count * 8ul;
        if (2305843009213693951ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (std.vy*)d;
    }

    /// <summary>
    /// Stores _Pnode in *a; _Plist is not read.
    /// </summary>
    internal static unsafe std.vy* exo(std.vy* a, std.wl* _Pnode, std.wm* _Plist) {
        *(std.wl**)a = _Pnode;
        return a;
    }

    internal static unsafe std.vy* exp(std.vy* _First, std.vy* _Last, std.vy* _Dest, std.wk* _Al) {
        std._Unused_parameter a = default(std._Unused_parameter);
        std._General_ptr_iterator_tag b = default(std._General_ptr_iterator_tag);
        return exs(_First, _Last, _Dest, _Al, b, a);
    }

    internal static unsafe void ext(std.wq* a) {
    }

    internal static unsafe void exx(std.wb* a, std._Not_a_node_tag A_0) {
    }

    internal static unsafe std.wl* eye(std.wn* a, ulong _Count) {
        ulong b = _Count * 24ul;
        if (768614336404564650ul < _Count) {
            b = ulong.MaxValue;
        }
        void* d;
        if (b >= 4096ul) {
            d = cvr(b);
        } else if (b != 0ul) {
            d = @new(b);
        } else {
            d = null;
        }
        return (std.wl*)d;
    }

    /// <summary>
    /// Calls eyl only when the first field of *a is nonzero.
    /// </summary>
    internal static unsafe void eyk(ws* a) {
        if (*(long*)a != 0L) {
            eyl((wt*)a);
        }
    }

    /// <summary>
    /// Sets the DocumentWindow target of the existing handle in *a without allocating; the slot
    /// must already hold a live handle.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe lj* eys(lj* a, EvnoTec.ZaldeLix.Windows.DocumentWindow t) {
        nint b = new System.IntPtr(*(long*)a);
        System.Runtime.InteropServices.GCHandle d = (System.Runtime.InteropServices.GCHandle)b;
        d.Target = (object)t;
        return a;
    }
}

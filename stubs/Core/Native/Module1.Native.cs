// Stand-ins for the C/C++ runtime, COM and CAD-core functions that the native-side functions in
// src/Module1*.cs call: the CRT's memory routines and errno, the C++ standard library's template
// instances (range moves, container destructors), the CAD core's base-class destructors and array
// helpers, and the dynamic-block handlers' constructors.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

internal unsafe partial class Module1
{
    #region C runtime and COM
    [ThreadStatic]
    private static IntPtr s_errno;

    /// <summary>
    /// The calling thread's errno.
    /// </summary>
    internal static int* _errno()
    {
        if (s_errno == IntPtr.Zero)
        {
            s_errno = Marshal.AllocHGlobal(sizeof(int));
            *(int*)s_errno = 0;
        }
        return (int*)s_errno;
    }

    /// <summary>
    /// The CRT's handler for an invalid argument: its default ends the call with an error.
    /// </summary>
    internal static void _invalid_parameter_noinfo()
    {
        throw new ArgumentException("Invalid parameter passed to a C runtime function.");
    }

    internal static void* memmove(void* destination, void* source, ulong count)
    {
        Buffer.MemoryCopy(source, destination, count, count);
        return destination;
    }

    /// <summary>
    /// The aligned allocator for large blocks; they are freed with delete as the smaller ones.
    /// </summary>
    internal static void* cvr(ulong size)
    {
        return @new(size);
    }

    internal static void _zwFree(void* p)
    {
        Marshal.FreeHGlobal((IntPtr)p);
    }

    internal static void zcHeapFree(int heap, void* p)
    {
        NativeMethods.DeleteAllocation(p);
    }

    internal static void SysFreeString(char* text)
    {
        Marshal.FreeBSTR((IntPtr)text);
    }

    /// <summary>
    /// Clears a VARIANT: its type becomes VT_EMPTY.
    /// </summary>
    internal static int VariantClear(tagVARIANT* variant)
    {
        *(short*)variant = 0;
        return 0;
    }

    // The checked copies (memcpy_s) of the array helpers: the same checks and copy as dmu.
    internal static int dmt(void* d, ulong dSize, void* s, ulong sSize) { return dmu(d, dSize, s, sSize); }
    internal static int dsk(void* d, ulong dSize, void* s, ulong sSize) { return dmu(d, dSize, s, sSize); }
    internal static int dvs(void* d, ulong dSize, void* s, ulong sSize) { return dmu(d, dSize, s, sSize); }
    internal static int eez(void* d, ulong dSize, void* s, ulong sSize) { return dmu(d, dSize, s, sSize); }
    internal static int eif(void* d, ulong dSize, void* s, ulong sSize) { return dmu(d, dSize, s, sSize); }
    #endregion

    #region C++ standard library
    /// <summary>
    /// Moves the elements of [first, last) to dest (uninitialized move of plain elements) and
    /// returns the end of the moved range.
    /// </summary>
    private static byte* MoveRange(void* first, void* last, void* dest)
    {
        long bytes = (byte*)last - (byte*)first;
        Buffer.MemoryCopy(first, dest, bytes, bytes);
        return (byte*)dest + bytes;
    }

    internal static std.ml* dhq(std.ml* f, std.ml* l, std.ml* d, std.mz* al, std._General_ptr_iterator_tag c, std._Unused_parameter u) { return (std.ml*)MoveRange(f, l, d); }
    internal static std.uf* eur(std.uf* f, std.uf* l, std.uf* d, std.ve* al, std._General_ptr_iterator_tag c, std._Unused_parameter u) { return (std.uf*)MoveRange(f, l, d); }
    internal static std.ug* eus(std.ug* f, std.ug* l, std.ug* d, std.vh* al, std._General_ptr_iterator_tag c, std._Unused_parameter u) { return (std.ug*)MoveRange(f, l, d); }
    internal static std.vy* exs(std.vy* f, std.vy* l, std.vy* d, std.wk* al, std._General_ptr_iterator_tag c, std._Unused_parameter u) { return (std.vy*)MoveRange(f, l, d); }

    // The destructors and iterator helpers of the native side's lists and vectors. The host builds
    // none of these containers (only the native side's own code fills them), so they hold nothing
    // for the host to free.
    internal static void dgn(std.mo* list) { }
    internal static void dgh(std.mm* list, std.mh* result, std.mj lockit) { }
    internal static void ede(std.qo* p) { }
    internal static void edg(std.qp* p) { }
    internal static void edw(std.qw* p) { }
    internal static void esw(std.ur* p) { }
    internal static void esz(std.ut* p) { }
    internal static void ewy(std.wc* p) { }
    internal static void ewe(std.up* list, std.uh* result, std.uj lockit) { }
    internal static void ewf(std.uo* list, std.ui* result, std.uk lockit) { }
    internal static void epe(ti* p) { }
    internal static void epg(tj* p) { }
    #endregion

    #region CAD core
    /// <summary>
    /// A native base-class destructor: the object's state (the handle in its first field) is
    /// released; the memory stays with whoever deletes it.
    /// </summary>
    private static void Destruct(void* p)
    {
        IntPtr handle = *(IntPtr*)p;
        if (handle != IntPtr.Zero)
        {
            GCHandle.FromIntPtr(handle).Free();
            *(IntPtr*)p = IntPtr.Zero;
        }
    }

    internal static void geb(ZcPlPlotReactor* p) { Destruct(p); }
    internal static void ghj(ZcDbDatabaseReactor* p) { Destruct(p); }
    internal static void gby(ZcGeEntity2d* p) { Destruct(p); }
    internal static void gge(ZcLyLayerFilter* p) { Destruct(p); }
    internal static void fqf(ZcDbObject* p) { Destruct(p); }
    internal static void enz(WritableZcDbObject* p) { Destruct(p); }
    internal static void fql(ZcAxDocLock* p) { ZcAxDocLock_Destruct(p); }

    // Smart pointers' release: the object the first field owns is destroyed and freed.
    private static void ReleaseOwned(void* slot)
    {
        NativeHeap.Free(*(void**)slot);
        *(long*)slot = 0;
    }

    internal static void djn(nh* p) { ReleaseOwned(p); }
    internal static void enj(sw* p) { ReleaseOwned(p); }
    internal static void enk(ta* p) { ReleaseOwned(p); }
    internal static void enl(tb* p) { ReleaseOwned(p); }
    internal static void enm(tc* p) { ReleaseOwned(p); }
    internal static void eqt(tz* p) { ReleaseOwned(p); }
    internal static void eun(vn* p) { ReleaseOwned(p); }
    internal static void eyl(wt* p) { ReleaseOwned(p); }

    /// <summary>
    /// A reference-counted buffer (its count in its first int) loses a reference; the count left.
    /// </summary>
    internal static int duu(ulong address) { return Interlocked.Decrement(ref *(int*)address); }
    internal static int duw(ulong address) { return Interlocked.Decrement(ref *(int*)address); }

    internal static bool c5ObjIdIsEqualTo(ZcDbStub* id, ZcDbStub* other)
    {
        return id == other;
    }

    internal static int fjl(ZcString* text, ZcString* other)
    {
        return string.CompareOrdinal(new string(fji(text)), new string(fji(other)));
    }

    internal static int fjl(ZcString* text, sbyte* other)
    {
        return string.CompareOrdinal(new string(fji(text)), new string(other));
    }

    /// <summary>
    /// The index of the first id (8 bytes, its stub pointer) equal to id in the native id array from
    /// index start on, or -1.
    /// </summary>
    internal static int eqs(cd* array, ZcDbObjectId* id, int start)
    {
        long* elements = *(long**)array;
        for (int i = start; i < ((int*)array)[3]; i++)
        {
            if (elements[i] == *(long*)id)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The drawing's symbol tables are managed objects in the stand-in and have no native form, so
    /// a lookup through a native table pointer is not implemented.
    /// </summary>
    internal static Zcad.ErrorStatus fvu(ZcDbSymbolTable* table, char* entryName, ZcDbObjectId* recordId, bool getErasedRecord)
    {
        return Zcad.ErrorStatus.eNotImplementedYet;
    }

    /// <summary>
    /// A native array (ZcArray) that wraps count elements at source: its element pointer and
    /// lengths, as HostNativeArray lays them out.
    /// </summary>
    internal static jt* drz(jt* array, int count, ce* source)
    {
        *(void**)array = source;
        ((int*)array)[2] = count;
        ((int*)array)[3] = count;
        return array;
    }

    /// <summary>
    /// A native array of strings (24 bytes each) holding copies of the count strings at source.
    /// </summary>
    internal static ei* dvf(ei* array, int count, ZcString* source)
    {
        byte* elements = count > 0 ? (byte*)@new((ulong)count * 24) : null;
        for (int i = 0; i < count; i++)
        {
            iku((ZcString*)(elements + i * 24), (ZcString*)((byte*)source + i * 24));
        }
        *(void**)array = elements;
        ((int*)array)[2] = count;
        ((int*)array)[3] = count;
        return array;
    }

    /// <summary>
    /// The index of the first string equal to text from index start on, or -1.
    /// </summary>
    internal static int cvg(ei* array, ZcString* text, int start)
    {
        byte* elements = *(byte**)array;
        for (int i = start; i < ((int*)array)[3]; i++)
        {
            if (fjl((ZcString*)(elements + i * 24), text) == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Removes the string at the index; the ones after it move down.
    /// </summary>
    internal static void eou(ei* array, int index)
    {
        byte* elements = *(byte**)array;
        int length = ((int*)array)[3];
        fjh((ZcString*)(elements + index * 24));
        Buffer.MemoryCopy(elements + (index + 1) * 24, elements + index * 24, (length - index - 1) * 24, (length - index - 1) * 24);
        ((int*)array)[3] = length - 1;
    }

    /// <summary>
    /// The dynamic-block handlers the layer creates at start (InitializeDynBlock): each constructor
    /// registers its handler with the host's dynamic-block support.
    /// </summary>
    internal static readonly List<IntPtr> DynBlockHandlers = new List<IntPtr>();

    private static void DynBlockHandler(void* handler)
    {
        *(long*)handler = 0;
        DynBlockHandlers.Add((IntPtr)handler);
    }

    internal static void dwj(ox* h) { DynBlockHandler(h); }
    internal static void dwn(oz* h) { DynBlockHandler(h); }
    internal static void dwr(pa* h) { DynBlockHandler(h); }
    internal static void dwv(pb* h) { DynBlockHandler(h); }
    internal static void dwz(pc* h) { DynBlockHandler(h); }
    internal static void dxd(pe* h) { DynBlockHandler(h); }
    internal static void dxh(pf* h) { DynBlockHandler(h); }
    internal static void dxl(pg* h) { DynBlockHandler(h); }
    internal static void dxp(ph* h) { DynBlockHandler(h); }
    internal static void dxt(pi* h) { DynBlockHandler(h); }
    internal static void dxx(pj* h) { DynBlockHandler(h); }
    internal static void dyb(pk* h) { DynBlockHandler(h); }
    internal static void dyf(pl* h) { DynBlockHandler(h); }
    internal static void dyj(pm* h) { DynBlockHandler(h); }
    internal static void dyn(pn* h) { DynBlockHandler(h); }
    internal static void dyr(po* h) { DynBlockHandler(h); }
    internal static void dyv(pp* h) { DynBlockHandler(h); }
    internal static void dyz(pq* h) { DynBlockHandler(h); }
    internal static void dzd(pr* h) { DynBlockHandler(h); }
    internal static void dzh(ps* h) { DynBlockHandler(h); }
    internal static void dzl(pu* h) { DynBlockHandler(h); }
    internal static void dzp(pv* h) { DynBlockHandler(h); }
    internal static void dzt(pw* h) { DynBlockHandler(h); }
    internal static void dzx(px* h) { DynBlockHandler(h); }
    internal static void eab(py* h) { DynBlockHandler(h); }
    internal static void eaf(pz* h) { DynBlockHandler(h); }
    internal static void eaj(qa* h) { DynBlockHandler(h); }
    internal static void ean(qb* h) { DynBlockHandler(h); }
    #endregion
}

/*
 * Managed wrappers for a family of native evaluation objects, plus read-only views onto a native
 * array of property descriptors. EvalExpr and EvalGraph derive from DBObject, and each further
 * level adds one type down to BlockParameter. Every wrapper passes its pointer and delete flag to
 * the base and casts its handle to its own native type. A descriptor keeps its collection and an
 * index, and reads its strings straight out of the collection's native memory each time. That
 * memory must therefore outlive every descriptor taken from it.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.Internal.DatabaseServices
{
    /// <summary>
    /// Each class in this chain declares its own non-virtual GetUnmanagedObject, hiding the
    /// parent's, so which one runs depends on the static type of the reference.
    /// </summary>
    [WrapperAttribute("ZcDbEvalExpr")]
    public class EvalExpr :
            EvnoTec.ZaldeLix.DatabaseServices.DBObject
    {
        internal EvalExpr(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        /// <summary>
        /// The attached handle is reinterpreted as the native pointer, with no conversion or copy.
        /// </summary>
        internal unsafe ZcDbEvalExpr *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbEvalExpr *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbEvalExpr *) h.ToPointer();
        }
    }
    [WrapperAttribute("ZcDbEvalConnectable")]
    public class EvalConnectable :
            EvnoTec.ZaldeLix.Internal.DatabaseServices.EvalExpr
    {
        internal EvalConnectable(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        internal unsafe ZcDbEvalConnectable *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbEvalConnectable *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbEvalConnectable *) h.ToPointer();
        }
    }
    [WrapperAttribute("ZcDbEvalGraph")]
    public class EvalGraph :
            EvnoTec.ZaldeLix.DatabaseServices.DBObject
    {
        internal EvalGraph(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        internal unsafe ZcDbEvalGraph *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbEvalGraph *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbEvalGraph *) h.ToPointer();
        }
    }
    [WrapperAttribute("ZcDbBlockElement")]
    public class BlockElement :
            EvnoTec.ZaldeLix.Internal.DatabaseServices.EvalConnectable
    {
        internal BlockElement(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        internal unsafe ZcDbBlockElement *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbBlockElement *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbBlockElement *) h.ToPointer();
        }
    }
    /// <summary>
    /// A descriptor does not copy its strings. Each property reads them from the collection on
    /// every access, so it sees the collection's current native data.
    /// </summary>
    [WrapperAttribute("ZcDbBlkParamPropertyDescriptor")]
    public class BlockParameterPropertyDescriptor
    {
        BlockParameterPropertyDescriptorCollection m_collection = null;
        int m_idx = 0;
        internal BlockParameterPropertyDescriptor(EvnoTec.ZaldeLix.Internal.DatabaseServices.BlockParameterPropertyDescriptorCollection collection, int idx)
        {
            m_collection = collection;
            m_idx = idx;
        }
        public unsafe string ConnectionName
        {
            get {
                int i = m_idx;
                ok *_this = m_collection.GetUnmanagedObject();
                // The first pointer-sized field of the native array is read as its data address,
                // and entry i starts i*112 bytes after it. The connection name sits 24 bytes into
                // the entry. Example: i=2 reads from data+248. The result of fji is copied into a
                // new managed string.
                return new string(Module1.fji((void *) (i * 112L + *(long *)_this + 24L)));
            }
        }
        public unsafe string PropertyDescription
        {
            get {
                int i = m_idx;
                ok *_this = m_collection.GetUnmanagedObject();
                // Same entry address with a 48-byte offset. Example: i=2 reads from data+272.
                return new string(Module1.fji((void *) (i * 112L + *(long *)_this + 48L)));
            }
        }
        public unsafe string PropertyName
        {
            get {
                int i = m_idx;
                ok *_this = m_collection.GetUnmanagedObject();
                // The name is at the start of the entry. Example: i=2 reads from data+224.
                return new string(Module1.fji((void *) (i * 112L + *(long *)_this)));
            }
        }
    }
    [WrapperAttribute("ZcDbBlkParamPropertyDescriptorArray")]
    public partial class BlockParameterPropertyDescriptorCollection :
            DisposableWrapper,
            System.Collections.ICollection
    {
        /// <summary>
        /// Returns the collection's handle as a pointer to the native array that the descriptors
        /// index into.
        /// </summary>
        internal unsafe ok *GetUnmanagedObject()
        {
            if (null == this)
                return (ok *)0L;
            IntPtr h = UnmanagedObject;
            return (ok *) h.ToPointer();
        }
        [SpecialName]
        public virtual bool IsSynchronized
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get
            {
                // Enumeration and copying take no lock, so callers that share a collection across
                // threads must lock on their own.
                return false;
            }
        }
        [SpecialName]
        public virtual object SyncRoot
        {
            get
            {
                // SyncRoot is null, so lock(SyncRoot) would throw ArgumentNullException.
                return null;
            }
        }
        /// <summary>
        /// The typed overload sends the copy through the ICollection interface, so both take the
        /// same path.
        /// </summary>
        public void CopyTo(EvnoTec.ZaldeLix.Internal.DatabaseServices.BlockParameterPropertyDescriptor[] arr, int index)
        {
            ((System.Collections.ICollection)this).CopyTo(arr, index);
        }
        public virtual System.Collections.IEnumerator GetEnumerator()
        {
            // Each call gets a new enumerator over this collection.
            return new EvnoTec.ZaldeLix.Internal.DatabaseServices.BlockParameterPropertyDescriptorCollectionEnumerator(this);
        }
        public virtual void ICollectionCopyTo(Array arr, int size)
        {
            // The loop runs over the collection's entries, writing each at its offset in the target.
            for (int i = 0; i < ((System.Collections.ICollection)this).Count; i++)
            {
                // The second argument is the starting offset in the target. Example: with size 3,
                // entry 0 lands in arr[3] and entry 1 in arr[4], so arr needs room for Count
                // entries from that offset.
                arr.SetValue(this[i], i + size);
            }
        }
    }
    [WrapperAttribute("ZcDbBlockParameter")]
    public class BlockParameter :
            EvnoTec.ZaldeLix.Internal.DatabaseServices.BlockElement
    {
        internal BlockParameter(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        internal unsafe ZcDbBlockParameter *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbBlockParameter *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbBlockParameter *) h.ToPointer();
        }
    }
}
public class EnhanceBlockUtil
{
    /// <summary>
    /// The values are neither contiguous nor ascending: the constraint members come after BasePoint
    /// but have smaller values. Code must not rely on the declared order or on ranges of values.
    /// </summary>
    public enum BlockParameterType :
            int
    {
        Unknown = 0,
        LegacyParameter = 1,
        UserParameter = 2,
        ConstraintParameter = 4,
        Point = 9,
        Linear = 17,
        Polar = 25,
        XY = 33,
        Rotation = 41,
        Alignment = 49,
        Flip = 57,
        Visibility = 65,
        Lookup = 73,
        BasePoint = 81,
        AlignedConstraint = 28,
        HorizontalConstraint = 12,
        VerticalConstraint = 20,
        AngularConstraint = 36,
        RadialConstraint = 44,
        DiametricConstraint = 52,
    }
    public static short EvalVariantTypeToDwgDataType(short varType)
    {
        // The code goes to the native group-code lookup, and the result is narrowed to short.
        return (short)Module1.zcdbGroupCodeToType(varType);
    }
}

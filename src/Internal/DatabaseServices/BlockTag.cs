/*
 * Managed wrappers for a family of native tag evaluation objects, plus read-only views onto a
 * native array of tag property descriptors. TagEvalExpr and TagEvalGraph derive from DBObject, and
 * each further level adds one type down to BlockTag. Every wrapper passes its pointer and delete
 * flag to the base and casts its handle to its own native type. A descriptor keeps its collection
 * and an index and reads its strings from the collection's native memory on each access. That
 * memory must outlive every descriptor taken from it.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.Internal.DatabaseServices
{
    /// <summary>
    /// Each class here declares its own non-virtual GetUnmanagedObject that hides its parent's, so
    /// the method that runs follows the reference's static type.
    /// </summary>
    [WrapperAttribute("ZcDbTagEvalExpr")]
    public class TagEvalExpr :
            EvnoTec.ZaldeLix.DatabaseServices.DBObject
    {
        internal TagEvalExpr(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        /// <summary>
        /// The handle is reinterpreted as the native pointer, with nothing copied.
        /// </summary>
        internal unsafe ZcDbTagEvalExpr *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbTagEvalExpr *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbTagEvalExpr *) h.ToPointer();
        }
    }
    [WrapperAttribute("ZcDbTagEvalConnectable")]
    public class TagEvalConnectable :
            EvnoTec.ZaldeLix.Internal.DatabaseServices.TagEvalExpr
    {
        internal TagEvalConnectable(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        internal unsafe ZcDbTagEvalConnectable *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbTagEvalConnectable *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbTagEvalConnectable *) h.ToPointer();
        }
    }
    [WrapperAttribute("ZcDbTagEvalGraph")]
    public class TagEvalGraph :
            EvnoTec.ZaldeLix.DatabaseServices.DBObject
    {
        internal TagEvalGraph(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        internal unsafe ZcDbTagEvalGraph *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbTagEvalGraph *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbTagEvalGraph *) h.ToPointer();
        }
    }
    [WrapperAttribute("ZcDbTagElement")]
    public class TagElement :
            EvnoTec.ZaldeLix.Internal.DatabaseServices.TagEvalConnectable
    {
        internal TagElement(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        internal unsafe ZcDbTagElement *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbTagElement *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbTagElement *) h.ToPointer();
        }
    }
    /// <summary>
    /// Holds only its collection and an index, so every property read goes back to the collection's
    /// native data.
    /// </summary>
    [WrapperAttribute("ZcDbBlockTagPropertyDescriptor")]
    public class BlockTagPropertyDescriptor
    {
        BlockTagPropertyDescriptorCollection m_collection = null;
        int m_idx = 0;
        internal BlockTagPropertyDescriptor(EvnoTec.ZaldeLix.Internal.DatabaseServices.BlockTagPropertyDescriptorCollection collection, int idx)
        {
            m_collection = collection;
            m_idx = idx;
        }
        public unsafe string ConnectionName
        {
            get {
                int i = m_idx;
                ok *_this = m_collection.GetUnmanagedObject();
                // The array's first pointer-sized field is taken as the data address, and entry i
                // starts i*112 bytes in. The connection name is 24 bytes into the entry. Example:
                // i=1 reads from data+136. The text fji returns is copied into a managed string.
                return new string(Module1.fji((void *) (i * 112L + *(long *)_this + 24L)));
            }
        }
        public unsafe string PropertyDescription
        {
            get {
                int i = m_idx;
                ok *_this = m_collection.GetUnmanagedObject();
                // The description is 48 bytes into the entry. Example: i=1 reads from data+160.
                return new string(Module1.fji((void *) (i * 112L + *(long *)_this + 48L)));
            }
        }
        public unsafe string PropertyName
        {
            get {
                int i = m_idx;
                ok *_this = m_collection.GetUnmanagedObject();
                // The name is at offset 0. Example: i=1 reads from data+112.
                return new string(Module1.fji((void *) (i * 112L + *(long *)_this)));
            }
        }
    }
    [WrapperAttribute("ZcDbBlockTagPropertyDescriptorArray")]
    public class BlockTagPropertyDescriptorCollection :
            DisposableWrapper,
            System.Collections.ICollection
    {
        /// <summary>
        /// Exposes the handle as a pointer to the native descriptor array that the descriptors read
        /// from.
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
                // No locking is done, so shared use across threads needs the caller's own lock.
                return false;
            }
        }
        [SpecialName]
        public virtual object SyncRoot
        {
            get
            {
                // Null SyncRoot means lock(SyncRoot) throws ArgumentNullException.
                return null;
            }
        }
        /// <summary>
        /// Goes through the ICollection interface, so the typed overload and the interface copy
        /// share one path.
        /// </summary>
        public void CopyTo(EvnoTec.ZaldeLix.Internal.DatabaseServices.BlockTagPropertyDescriptor[] arr, int index)
        {
            ((System.Collections.ICollection)this).CopyTo(arr, index);
        }
        public virtual System.Collections.IEnumerator GetEnumerator()
        {
            // Returns a new enumerator bound to this collection on each call.
            return new EvnoTec.ZaldeLix.Internal.DatabaseServices.BlockTagPropertyDescriptorCollectionEnumerator(this);
        }
    }
    [WrapperAttribute("ZcDbBlockTag")]
    public class BlockTag :
            EvnoTec.ZaldeLix.Internal.DatabaseServices.TagElement
    {
        internal BlockTag(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
        internal unsafe ZcDbBlockTag *GetUnmanagedObject()
        {
            if (null == this)
                return (ZcDbBlockTag *)0L;
            IntPtr h = UnmanagedObject;
            return (ZcDbBlockTag *) h.ToPointer();
        }
    }
}
public class SmartBlockUtil
{
    /// <summary>
    /// Same members and values as EnhanceBlockUtil's parameter type. The values are not in declared
    /// order, so nothing should rely on order or ranges.
    /// </summary>
    public enum BlockTagType :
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
        // Narrows the native group-code lookup's result to short.
        return (short)Module1.zcdbGroupCodeToType(varType);
    }
}

/*
 * Wraps native dynamic-block and tag objects in managed classes, each marked with the native type
 * name it stands for. Every constructor only forwards the native pointer and an autoDelete flag to
 * its base, and each typed GetUnmanagedObject reinterprets the base UnmanagedObject handle as a
 * pointer to that native type. Descriptor properties read and write through static native
 * accessors on every call, so nothing is cached on the managed side. The descriptor collections
 * keep managed wrappers in an ArrayList and hand out index-based enumerators that read the live
 * collection at each step.
 */
using System;
using System.Collections;
using System.Runtime.ExceptionServices;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Permissions;
using Microsoft.Win32;
using EvnoTec.ZaldeLix.Runtime;


namespace EvnoTec.ZaldeLix.Internal.DatabaseServices
{
    /// <summary>
    /// Entity-level base for block element wrappers; it adds only a typed pointer accessor to what
    /// Entity provides.
    /// </summary>
    [Wrapper("ZcDbBlockElementEntity")]
    public class BlockElementEntity : global::EvnoTec.ZaldeLix.DatabaseServices.Entity
    {
        internal BlockElementEntity(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }

        /// <summary>
        /// Reinterprets the base handle as a ZcDbBlockElementEntity pointer with no conversion or
        /// type check, so the handle must really point at that native type.
        /// </summary>
        internal unsafe ZcDbBlockElementEntity* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbBlockElementEntity*)this.UnmanagedObject.ToPointer();
        }
    }
    /// <summary>
    /// Adds nothing to BlockElement except binding to its own native type name; later action
    /// wrappers derive from it.
    /// </summary>
    [Wrapper("ZcDbBlockAction")]
    public class BlockAction : BlockElement
    {
        internal BlockAction(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    [Wrapper("ZcDbBlockActionEntity")]
    public class BlockActionEntity : BlockElementEntity
    {
        internal BlockActionEntity(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// One-point parameter layer; user and lookup parameters derive from it.
    /// </summary>
    [Wrapper("ZcDbBlock1PtParameter")]
    public class Block1PointParameter : BlockParameter
    {
        internal Block1PointParameter(IntPtr unmanagedObjPtr, bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Two-point parameter layer; the flip parameter derives from it.
    /// </summary>
    [Wrapper("ZcDbBlock2PtParameter")]
    public class Block2PointParameter : BlockParameter
    {
        internal Block2PointParameter(IntPtr unmanagedObjPtr, bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Its accessor hides the inherited one with new and skips the null branch its siblings have,
    /// so the typed pointer comes back only when the call is made through a BlockUserParameter
    /// reference.
    /// </summary>
    [Wrapper("ZcDbBlockUserParameter")]
    public class BlockUserParameter : Block1PointParameter
    {
        new internal unsafe ZcDbBlockUserParameter* GetUnmanagedObject()
        {
            return (ZcDbBlockUserParameter*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// Private protected, so only subclasses inside this assembly can construct it.
        /// </summary>
        private protected BlockUserParameter(IntPtr unmanagedObjPtr, bool autoDelete) : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    [Wrapper("ZcDbBlockFlipParameter")]
    public class BlockFlipParameter : Block2PointParameter
    {
        internal unsafe ZcDbBlockFlipParameter* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbBlockFlipParameter*)this.UnmanagedObject.ToPointer();
        }

        internal BlockFlipParameter(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }

    [Wrapper("ZcDbBlockLookupParameter")]
    public class BlockLookupParameter : Block1PointParameter
    {
        internal unsafe ZcDbBlockLookupParameter* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbBlockLookupParameter*)this.UnmanagedObject.ToPointer();
        }

        internal BlockLookupParameter(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Each getter and setter fetches the native pointer and calls the matching static accessor, so
    /// reads always show the current native state and writes take effect at once.
    /// </summary>
    [Wrapper("ZcDbLookupColumnDesc")]
    public class LookupColumnDescriptor : global::EvnoTec.ZaldeLix.Runtime.RXObject
    {
        internal unsafe ZcDbLookupColumnDesc* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbLookupColumnDesc*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// Identifier passed straight through as an unsigned value; no range check is made here.
        /// </summary>
        public unsafe uint ConnectableId
        {
            get
            {
                return ZcDbBlkParamPropertyDescriptor.getConnectableId(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setConnectableId(GetUnmanagedObject(), value);
            }
        }

        public unsafe bool IsInvertible
        {
            get
            {
                return ZcDbBlkParamPropertyDescriptor.getIsInvertible(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setIsInvertible(GetUnmanagedObject(), value);
            }
        }

        public unsafe bool IsOutputColumn
        {
            get
            {
                return ZcDbBlkParamPropertyDescriptor.getIsOutputColumn(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setIsOutputColumn(GetUnmanagedObject(), value);
            }
        }

        /// <summary>
        /// The native getter's result is narrowed to short, and the setter passes the short
        /// unchanged.
        /// </summary>
        public unsafe short PropertyType
        {
            get
            {
                return (short)ZcDbBlkParamPropertyDescriptor.getPropertyType(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setPropertyType(GetUnmanagedObject(), value);
            }
        }

        /// <summary>
        /// Maps between the managed UnitsType and the native UnitsType by plain enum casts, so both
        /// enums must keep the same numeric values for a unit to round-trip.
        /// </summary>
        public unsafe UnitsType PropertyUnits
        {
            get
            {
                return (UnitsType)ZcDbBlkParamPropertyDescriptor.getPropertyUnits(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setPropertyUnits(GetUnmanagedObject(), (ZcDbBlkParamPropertyDescriptor.UnitsType)value);
            }
        }

        internal LookupColumnDescriptor(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Holds managed LookupColumnDescriptor wrappers in mpItems; Add, Remove, Insert, RemoveAt and
    /// Clear change only that list and do not touch the native object behind the handle.
    /// </summary>
    [Wrapper("ZcDbVoidPtrArray")]
    public class LookupColumnDescriptorCollection : EvnoTec.ZaldeLix.Runtime.DisposableWrapper, ICollection
    {
        private ArrayList mpItems;

        /// <summary>
        /// Counts managed entries in mpItems, not anything in the native array.
        /// </summary>
        public int Count => this.mpItems.Count;

        /// <summary>
        /// Reports itself unsynchronized and supplies no lock object, so callers sharing it across
        /// threads must lock on something of their own.
        /// </summary>
        public virtual bool IsSynchronized => false;

        public virtual object SyncRoot => null;

        /// <summary>
        /// Reads throw ArgumentOutOfRangeException when key is below 0 or not below Count. Writes
        /// go straight to the ArrayList, which also rejects such an index, so the setter can
        /// replace entries but never grow the list.
        /// </summary>
        public LookupColumnDescriptor this[int key]
        {
            get
            {
                if (key >= 0 && key < this.Count)
                {
                    return (LookupColumnDescriptor)this.mpItems[key];
                }
                throw new ArgumentOutOfRangeException();
            }
            set
            {
                this.mpItems[key] = value;
            }
        }

        internal unsafe eh* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (eh*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// Performs the same copy as CopyTo below, with size used as the starting offset in arr.
        /// </summary>
        public virtual void ICollectionCopyTo(Array arr, int size)
        {
            int num = 0;
            if (num < this.Count)
            {
                do
                {
                    arr.SetValue(this[num], num + size);
                    num++;
                }
                while (num < this.Count);
            }
        }

        /// <summary>
        /// Copies items in order to arr, starting at index: with Count 3 and index 2, items 0, 1
        /// and 2 land in slots 2, 3 and 4. Nothing is checked up front, so an array that is too
        /// short fails inside SetValue partway through, leaving earlier slots already written. An
        /// empty collection writes nothing.
        /// </summary>
        public virtual void CopyTo(Array arr, int index)
        {
            int num = 0;
            if (num < this.Count)
            {
                do
                {
                    arr.SetValue(this[num], num + index);
                    num++;
                }
                while (num < this.Count);
            }
        }

        /// <summary>
        /// Casting to ICollection resolves to the public virtual CopyTo(Array, int) above, so an
        /// override of that method in a subclass also governs this typed overload.
        /// </summary>
        public void CopyTo(LookupColumnDescriptor[] arr, int index)
        {
            ((ICollection)this).CopyTo(arr, index);
        }

        /// <summary>
        /// Each call returns a new enumerator positioned before the first item.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new LookupColumnDescriptorCollectionEnumerator(this);
        }

        /// <summary>
        /// Returns the index at which the item was stored, which equals the Count before the call.
        /// </summary>
        public int Add(LookupColumnDescriptor value)
        {
            return this.mpItems.Add(value);
        }

        /// <summary>
        /// Removes only the first entry equal to value by ArrayList equality; a value that is not
        /// present is ignored.
        /// </summary>
        public void Remove(LookupColumnDescriptor value)
        {
            this.mpItems.Remove(value);
        }

        /// <summary>
        /// ArrayList throws ArgumentOutOfRangeException for an index outside 0 to Count - 1.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.mpItems.RemoveAt(index);
        }

        /// <summary>
        /// Accepts an index from 0 up to and including Count, so an index equal to Count appends.
        /// </summary>
        public void Insert(int index, LookupColumnDescriptor value)
        {
            this.mpItems.Insert(index, value);
        }

        public void Clear()
        {
            this.mpItems.Clear();
        }
    }
    /// <summary>
    /// Each size query calls the native action anew and narrows its result to int.
    /// </summary>
    [Wrapper("ZcDbBlockLookupAction")]
    public class BlockLookupAction : BlockAction
    {
        internal unsafe ZcDbBlockLookupAction* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbBlockLookupAction*)this.UnmanagedObject.ToPointer();
        }

        public unsafe int NumberOfInputColumns => (int)ZcDbBlockLookupAction.numberOfInputColumns(GetUnmanagedObject());

        public unsafe int NumberOfOutputColumns => (int)ZcDbBlockLookupAction.numberOfOutputColumns(GetUnmanagedObject());

        public unsafe int NumberOfRows => (int)ZcDbBlockLookupAction.numberOfRows(GetUnmanagedObject());

        internal BlockLookupAction(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    [Wrapper("ZcDbBlockLookupActionEntity")]
    public class BlockLookupActionEntity : BlockActionEntity
    {
        internal unsafe ZcDbBlockLookupActionEntity* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbBlockLookupActionEntity*)this.UnmanagedObject.ToPointer();
        }

        internal BlockLookupActionEntity(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Keeps no snapshot: it starts at -1 and reads Count live, so items added or removed mid-loop
    /// change which items are visited instead of raising an error.
    /// </summary>
    internal sealed class LookupColumnDescriptorCollectionEnumerator : IEnumerator
    {
        private LookupColumnDescriptorCollection m_collection;

        private int m_curIdx;

        /// <summary>
        /// Valid only after MoveNext has returned true; before the first MoveNext, when the index
        /// is -1, or past the end it throws InvalidOperationException.
        /// </summary>
        public object Current
        {
            get
            {
                if (this.m_curIdx >= 0 && this.m_curIdx < this.m_collection.Count)
                {
                    return this.m_collection[this.m_curIdx];
                }
                throw new InvalidOperationException();
            }
        }

        internal LookupColumnDescriptorCollectionEnumerator(LookupColumnDescriptorCollection collection)
        {
            this.m_collection = collection;
            this.m_curIdx = -1;
        }

        /// <summary>
        /// Advances first, then tests: with Count 2, successive calls move to 0, 1 and 2 and return
        /// true, true and false, and further calls keep incrementing and returning false.
        /// </summary>
        public bool MoveNext()
        {
            this.m_curIdx++;
            return this.m_curIdx < this.m_collection.Count;
        }

        /// <summary>
        /// Returns to the before-first position, so MoveNext must be called again before Current.
        /// </summary>
        public void Reset()
        {
            this.m_curIdx = -1;
        }
    }
    /// <summary>
    /// Same cursor rules as the column enumerator, but each read of Current builds a fresh
    /// BlockParameterPropertyDescriptor from the collection and index, so two reads at one position
    /// give distinct objects for the same slot.
    /// </summary>
    internal sealed class BlockParameterPropertyDescriptorCollectionEnumerator : IEnumerator
    {
        private BlockParameterPropertyDescriptorCollection m_collection;

        private int m_curIdx;

        public object Current
        {
            get
            {
                if (this.m_curIdx >= 0 && this.m_curIdx < this.m_collection.Count)
                {
                    return new BlockParameterPropertyDescriptor(m_collection, m_curIdx);
                }
                throw new InvalidOperationException();
            }
        }

        internal BlockParameterPropertyDescriptorCollectionEnumerator(BlockParameterPropertyDescriptorCollection collection)
        {
            this.m_collection = collection;
            this.m_curIdx = -1;
        }

        public bool MoveNext()
        {
            this.m_curIdx++;
            return this.m_curIdx < this.m_collection.Count;
        }

        public void Reset()
        {
            this.m_curIdx = -1;
        }
    }
    /// <summary>
    /// One-point tag layer; the lookup tag derives from it.
    /// </summary>
    [Wrapper("ZcDbBlock1PtTag")]
    public class Block1PointTag : BlockTag
    {
        internal Block1PointTag(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Two-point tag layer; the flip tag derives from it.
    /// </summary>
    [Wrapper("ZcDbBlock2PtTag")]
    public class Block2PointTag : BlockTag
    {
        internal Block2PointTag(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Follows the same cursor rules, and each read of Current creates a new
    /// BlockTagPropertyDescriptor from the collection and the current index.
    /// </summary>
    internal sealed class BlockTagPropertyDescriptorCollectionEnumerator : IEnumerator
    {
        private BlockTagPropertyDescriptorCollection m_collection;

        private int m_curIdx;

        public object Current
        {
            get
            {
                if (this.m_curIdx >= 0 && this.m_curIdx < this.m_collection.Count)
                {
                    return new BlockTagPropertyDescriptor(m_collection, m_curIdx);
                }
                throw new InvalidOperationException();
            }
        }

        internal BlockTagPropertyDescriptorCollectionEnumerator(BlockTagPropertyDescriptorCollection collection)
        {
            this.m_collection = collection;
            this.m_curIdx = -1;
        }

        public bool MoveNext()
        {
            this.m_curIdx++;
            return this.m_curIdx < this.m_collection.Count;
        }

        public void Reset()
        {
            this.m_curIdx = -1;
        }
    }
    /// <summary>
    /// Entity-level base for tag element wrappers, parallel to BlockElementEntity.
    /// </summary>
    [Wrapper("ZcDbTagElementEntity")]
    public class TagElementEntity : EvnoTec.ZaldeLix.DatabaseServices.Entity
    {
        internal TagElementEntity(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }

        internal unsafe ZcDbTagElementEntity* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbTagElementEntity*)this.UnmanagedObject.ToPointer();
        }
    }
    /// <summary>
    /// Base for tag actions; TagLookupAction derives from it.
    /// </summary>
    [Wrapper("ZcDbTagAction")]
    public class TagAction : TagElement
    {
        internal TagAction(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Entity-level base for tag action wrappers.
    /// </summary>
    [Wrapper("ZcDbTagActionEntity")]
    public class TagActionEntity : TagElementEntity
    {
        internal TagActionEntity(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    [Wrapper("ZcDbBlockLookupTag")]
    public class BlockLookupTag : Block1PointTag
    {
        internal BlockLookupTag(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }

        internal unsafe ZcDbBlockLookupTag* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbBlockLookupTag*)this.UnmanagedObject.ToPointer();
        }
    }
    /// <summary>
    /// Uses the same native descriptor type and static accessors as LookupColumnDescriptor, so both
    /// classes share getter and setter behavior; only PropertyUnits differs, using TagUnitsType.
    /// </summary>
    [Wrapper("ZcDbTagLookupColumnDesc")]
    public class TagLookupColumnDescriptor : global::EvnoTec.ZaldeLix.Runtime.RXObject
    {
        internal unsafe ZcDbLookupColumnDesc* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbLookupColumnDesc*)this.UnmanagedObject.ToPointer();
        }

        public unsafe uint ConnectableId
        {
            get
            {
                return ZcDbBlkParamPropertyDescriptor.getConnectableId(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setConnectableId(GetUnmanagedObject(), value);
            }
        }

        public unsafe bool IsInvertible
        {
            get
            {
                return ZcDbBlkParamPropertyDescriptor.getIsInvertible(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setIsInvertible(GetUnmanagedObject(), value);
            }
        }

        public unsafe bool IsOutputColumn
        {
            get
            {
                return ZcDbBlkParamPropertyDescriptor.getIsOutputColumn(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setIsOutputColumn(GetUnmanagedObject(), value);
            }
        }

        /// <summary>
        /// Narrows the native value to short when reading and passes the short through when
        /// writing.
        /// </summary>
        public unsafe short PropertyType
        {
            get
            {
                return (short)ZcDbBlkParamPropertyDescriptor.getPropertyType(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setPropertyType(GetUnmanagedObject(), value);
            }
        }

        /// <summary>
        /// Cast through the native UnitsType in both directions, so TagUnitsType values must match
        /// the native numbering to survive a write and read.
        /// </summary>
        public unsafe TagUnitsType PropertyUnits
        {
            get
            {
                return (TagUnitsType)ZcDbBlkParamPropertyDescriptor.getPropertyUnits(GetUnmanagedObject());
            }
            set
            {
                ZcDbBlkParamPropertyDescriptor.setPropertyUnits(GetUnmanagedObject(), (ZcDbBlkParamPropertyDescriptor.UnitsType)value);
            }
        }

        internal TagLookupColumnDescriptor(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Same storage and copy behavior as LookupColumnDescriptorCollection, except that its indexer
    /// is read-only and it has no ICollectionCopyTo.
    /// </summary>
    [Wrapper("ZcDbVoidPtrArray")]
    public class TagLookupColumnDescriptorCollection : EvnoTec.ZaldeLix.Runtime.DisposableWrapper, ICollection
    {
        private ArrayList mpItems;

        public int Count => this.mpItems.Count;

        public virtual bool IsSynchronized => false;

        public virtual object SyncRoot => null;

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a key below 0 or not below Count; there is no
        /// setter, so entries change only through Insert, RemoveAt and the other list methods.
        /// </summary>
        public TagLookupColumnDescriptor this[int key]
        {
            get
            {
                if (key >= 0 && key < this.Count)
                {
                    return (TagLookupColumnDescriptor)this.mpItems[key];
                }
                throw new ArgumentOutOfRangeException();
            }
        }

        internal unsafe eh* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (eh*)this.UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// Copies each item to slot index + i in order, so with index 0 and Count 2 the items fill
        /// slots 0 and 1; a short array fails in SetValue after earlier slots are written.
        /// </summary>
        public virtual void CopyTo(Array arr, int index)
        {
            int num = 0;
            if (num < this.Count)
            {
                do
                {
                    arr.SetValue(this[num], num + index);
                    num++;
                }
                while (num < this.Count);
            }
        }

        /// <summary>
        /// Routed through the ICollection cast so it shares the virtual CopyTo(Array, int) behavior
        /// above.
        /// </summary>
        public void CopyTo(TagLookupColumnDescriptor[] arr, int index)
        {
            ((ICollection)this).CopyTo(arr, index);
        }

        /// <summary>
        /// A fresh enumerator per call, starting before the first item.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            return new TagLookupColumnDescriptorCollectionEnumerator(this);
        }

        /// <summary>
        /// Returns the slot index, equal to the Count before the call.
        /// </summary>
        public int Add(TagLookupColumnDescriptor value)
        {
            return this.mpItems.Add(value);
        }

        /// <summary>
        /// Only the first equal entry is removed, and a missing value is ignored.
        /// </summary>
        public void Remove(TagLookupColumnDescriptor value)
        {
            this.mpItems.Remove(value);
        }

        public void RemoveAt(int index)
        {
            this.mpItems.RemoveAt(index);
        }

        public void Insert(int index, TagLookupColumnDescriptor value)
        {
            this.mpItems.Insert(index, value);
        }

        public void Clear()
        {
            this.mpItems.Clear();
        }
    }
    /// <summary>
    /// Column and row counts are read from the native tag action on every access and narrowed to
    /// int.
    /// </summary>
    [Wrapper("ZcDbTagLookupAction")]
    public class TagLookupAction : TagAction
    {
        internal unsafe ZcDbTagLookupAction* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbTagLookupAction*)this.UnmanagedObject.ToPointer();
        }

        public unsafe int NumberOfInputColumns => (int)ZcDbTagLookupAction.numberOfInputColumns(GetUnmanagedObject());

        public unsafe int NumberOfOutputColumns => (int)ZcDbTagLookupAction.numberOfOutputColumns(GetUnmanagedObject());

        public unsafe int NumberOfRows => (int)ZcDbTagLookupAction.numberOfRows(GetUnmanagedObject());

        internal TagLookupAction(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Entity wrapper for the tag lookup action, with only a typed pointer accessor.
    /// </summary>
    [Wrapper("ZcDbTagLookupActionEntity")]
    public class TagLookupActionEntity : TagActionEntity
    {
        internal unsafe ZcDbTagLookupActionEntity* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbTagLookupActionEntity*)this.UnmanagedObject.ToPointer();
        }

        internal TagLookupActionEntity(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Typed pointer access for the flip tag, which derives from the two-point tag layer.
    /// </summary>
    [Wrapper("ZcDbBlockFlipTag")]
    public class BlockFlipTag : Block2PointTag
    {
        internal unsafe ZcDbBlockFlipTag* GetUnmanagedObject()
        {
            if (null == this)
            {
                return null;
            }
            return (ZcDbBlockFlipTag*)this.UnmanagedObject.ToPointer();
        }

        internal BlockFlipTag(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }
    }
    /// <summary>
    /// Starts at -1 and reads Count live on each step; Current throws InvalidOperationException
    /// outside 0 to Count - 1.
    /// </summary>
    internal sealed class TagLookupColumnDescriptorCollectionEnumerator : IEnumerator
    {
        private TagLookupColumnDescriptorCollection m_collection;

        private int m_curIdx;

        public object Current
        {
            get
            {
                if (this.m_curIdx >= 0 && this.m_curIdx < this.m_collection.Count)
                {
                    return this.m_collection[this.m_curIdx];
                }
                throw new InvalidOperationException();
            }
        }

        internal TagLookupColumnDescriptorCollectionEnumerator(TagLookupColumnDescriptorCollection collection)
        {
            this.m_collection = collection;
            this.m_curIdx = -1;
        }

        /// <summary>
        /// Increments before comparing, so the first call lands on index 0 and a call on an empty
        /// collection returns false at once.
        /// </summary>
        public bool MoveNext()
        {
            this.m_curIdx++;
            return this.m_curIdx < this.m_collection.Count;
        }

        public void Reset()
        {
            this.m_curIdx = -1;
        }
    }

}

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Static helpers for document windows; no instance state is kept.
    /// </summary>
    public class DocumentWindowUtil
    {
        /// <summary>
        /// True for any non-null window and false for null; nothing else about the window is
        /// examined.
        /// </summary>
        public static bool CanClose(EvnoTec.ZaldeLix.Windows.DocumentWindow docWindow)
        {
            return ((docWindow != null) ? true : false);
        }

        public static void SetNextActiveWindow(EvnoTec.ZaldeLix.Windows.DocumentWindow docWindow)
        {
        }

        /// <summary>
        /// A null document returns without action. Otherwise the document's handle is reinterpreted
        /// as a native document pointer, and the close request goes out only when that pointer and
        /// the window manager collection pointer are both non-null; the collection pointer is
        /// fetched again for the call itself.
        /// </summary>
        public static unsafe void CloseDocWindow(EvnoTec.ZaldeLix.ApplicationServices.Document doc)
        {
            if (!(doc == null))
            {
                ZcApDocument* pNativeWindow = (ZcApDocument*)doc.UnmanagedObject.ToPointer();
                if (pNativeWindow != null && NativeMethods.zcDocWindowManagerCollectionPtr() != null)
                {
                    zcDocWindowManagerCollection.closeWindowForDocument(NativeMethods.zcDocWindowManagerCollectionPtr(), pNativeWindow);
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// 关联查询函数传入和传出的参数信息
    /// </summary>
    public class SelectedObject
    {
        /// <summary>
        /// Stays null until OptionalDetails is set internally, and is printed as empty by ToString.
        /// </summary>
        SelectionDetails selDetl;
        IntPtr mGraphicsSystemMarker;
        ObjectId mObjId;
        SelectionMethod mSelMethod;
        /// <summary>
        /// Constructs a SelectedObject
        /// </summary>
        /// <param name="id">Object ID</param>
        /// <param name="method">Selection Method</param>
        /// <param name="gsMarker">Graphics System Marker</param>
        public SelectedObject(ObjectId id, SelectionMethod method, IntPtr gsMarker)
        {
            mObjId = id;
            mSelMethod = method;
            mGraphicsSystemMarker = gsMarker;
        }

        /// <summary>
        /// Constructor for SelectedObject which takes the marker as a long
        /// </summary>
        /// <param name="id">Object ID</param>
        /// <param name="method">Selection method</param>
        /// <param name="gsMarker">Graphics System Marker</param>
        [Obsolete("Use overload taking System::IntPtr instead.")]
        public SelectedObject(ObjectId id, SelectionMethod method, long gsMarker)
        {
            mObjId = id;
            mSelMethod = method;
            // The long is wrapped in an IntPtr; in a 32-bit process a value outside the int range
            // makes the IntPtr constructor throw.
            IntPtr temp = new IntPtr(gsMarker);
            mGraphicsSystemMarker = temp;
        }

        SelectedSubObject[] mSelSubObjs;

        /// <summary>
        /// Sub-entity selections always use SelectionMethod.SubEntity, and the marker stays zero.
        /// </summary>
        public SelectedObject(ObjectId id, SelectedSubObject[] subSelections)
        {
            mObjId = id;
            mSelMethod = SelectionMethod.SubEntity;
            mSelSubObjs = subSelections;
        }

        /// <summary>
        /// The returned resbuf chain comes from marshalling the typed-value list; the caller owns
        /// it.
        /// </summary>
        internal unsafe resbuf* GetBuffer()
        {
            var res = Marshaler.TypedValuesToResbuf(GetTpVals().ToArray());
            return (resbuf*)res.ToPointer();
        }

        internal List<TypedValue> GetTpVals()
        {
            // The check exists only in debug builds; release builds serialise any method without
            // complaint.
            bool isValid = (mSelMethod == SelectionMethod.NonGraphical);
            Debug.Assert(isValid, "Only nongraphical selection is supported.");
            List<TypedValue> tvs = new List<TypedValue>();
            // Codes 5016 and 5017 bracket the entry; the list order is start, method, object id,
            // marker, end, and the reader depends on that order.
            TypedValue tvStart = new TypedValue((int)5016, null);
            tvs.Add(tvStart);
            TypedValue tvMethod = new TypedValue((int)5003, (short)mSelMethod);
            tvs.Add(tvMethod);
            TypedValue tvObjId = new TypedValue((int)5006, mObjId);
            tvs.Add(tvObjId);
            long marker = ((IntPtr)mGraphicsSystemMarker).ToInt64();
            // Markers below short.MaxValue are written as a short under 5003, and larger ones as
            // an int under 5010; a value above int.MaxValue is truncated by the cast.
            if (marker < short.MaxValue)
            {
                TypedValue tvLreal = new TypedValue((int)5003, (short)marker);
                tvs.Add(tvLreal);
            }
            else
            {
                TypedValue tvReal = new TypedValue((int)5010, (int)marker);
                tvs.Add(tvReal);
            }
            TypedValue tvEnd = new TypedValue((int)5017, null);
            tvs.Add(tvEnd);
            return tvs;
        }

        /// <summary>
        /// Get the subentities for this selection.
        /// </summary>
        /// <returns>Array of SelectedSubentity objects.</returns>
        public SelectedSubObject[] GetSubentities()
        {
            return mSelSubObjs;
        }

        /// <summary>
        /// Gets string representation for a SelectedObject
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public virtual string ToString(IFormatProvider provider)
        {
            StringBuilder st = new StringBuilder();
            // The opening parenthesis has no matching close until after the sub-objects have been
            // added.
            st.Append(string.Format(provider, "({0},{1},{2},{3}", this.mObjId, this.mSelMethod, ((IntPtr)mGraphicsSystemMarker).ToInt64(), this.selDetl));
            if (this.mSelSubObjs != null)
            {
                for (int subSelCount = 0; subSelCount < this.mSelSubObjs.Length; subSelCount++)
                {
                    st.Append(",");
                    SelectedSubObject subSel = this.mSelSubObjs[subSelCount];
                    // A null sub-object still adds its separating comma but contributes no text.
                    if (subSel != null)
                        st.Append(subSel.ToString(provider));
                }
            }
            st.Append(")");
            return st.ToString();
        }

        /// <summary>
        /// Gets string representation for a SelectedObject
        /// </summary>
        /// <returns>Selection Result</returns>
        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Graphics System Marker
        /// </summary>
        [Obsolete("Use GraphicsSystemMarkerPtr instead.")]
        public long GraphicsSystemMarker
        {
            get { return ((IntPtr)mGraphicsSystemMarker).ToInt64(); }
        }

        /// <summary>
        /// Graphics System Marker Pointer
        /// </summary>
        public IntPtr GraphicsSystemMarkerPtr
        {
            get { return mGraphicsSystemMarker; }
        }

        /// <summary>
        /// Object ID
        /// </summary>
        public ObjectId ObjectId
        {
            get { return mObjId; }
        }

        /// <summary>
        /// Selection Method
        /// </summary>
        public SelectionMethod SelectionMethod
        {
            get { return mSelMethod; }
        }

        ///<summary>
        /// Optional selection details returned when options are used.
        ///</summary>
        public SelectionDetails OptionalDetails
        {
            get { return this.selDetl; }
            internal set { this.selDetl = value; }
        }
    }
}

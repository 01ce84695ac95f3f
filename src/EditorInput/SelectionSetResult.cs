/*
 * Describes how a crossing or window selection picked an object. PickPointDescriptor holds a pick
 * kind plus a point and a direction, and compares under a geometric tolerance. The selected-object
 * and selected-subobject classes each keep an optional array of these descriptors, filled only
 * from inside this assembly, and append them to their text form after the base description.
 */
using System;
using System.Linq;
using System.Text;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    #region PickPoint
    public struct PickPointDescriptor
    {
        private PickPointKind mPickPtKind;
        private Point3d mPt;
        private Vector3d oDirc;

        public PickPointDescriptor(
            PickPointKind kind,
            Point3d pointOnLine,
            Vector3d direction)
        {
            mPickPtKind = kind;
            mPt = pointOnLine;
            oDirc = direction;
        }
        
        public PickPointKind Kind
        {
            get { return mPickPtKind; }
        }

        public Point3d PointOnLine
        {
            get { return mPt; }
        }

        public Vector3d Direction
        {
            get { return oDirc; }
        }
        public override string ToString()
        { 
            return this.ToString((System.IFormatProvider)null);
        }

        public string ToString(IFormatProvider provider)
        {
            // Produces "(kind,point,direction)" with no spaces, passing the given provider through
            // to string.Format.
            return string.Format(provider, "({0},{1},{2})", new object[3]
        { 
          (object) mPickPtKind,
         (object) mPt,
         (object) oDirc
        });
        }

        public bool IsEqualTo(PickPointDescriptor a, Tolerance tolerance)
        {
            // The kind must match exactly, while the direction and the point only need to agree
            // within the given tolerance.
            return this.mPickPtKind == a.mPickPtKind && this.oDirc.IsEqualTo(a.oDirc, tolerance) && this.mPt.IsEqualTo(a.mPt, tolerance);
        }

        public bool IsEqualTo(PickPointDescriptor a)
        {
            Tolerance globalTol = Tolerance.Global;
            return IsEqualTo(a, globalTol);
        }

        /// <summary>
        /// Both operators compare under the global tolerance, so descriptors whose points differ by
        /// less than that tolerance count as equal.
        /// </summary>
        public static bool operator !=(PickPointDescriptor a, PickPointDescriptor b)
        {
            Tolerance globalTol = Tolerance.Global;
            return !a.IsEqualTo(b, globalTol);
        }

        public static bool operator ==(PickPointDescriptor a, PickPointDescriptor b)
        {
            Tolerance globalTol = Tolerance.Global;
            return a.IsEqualTo(b, globalTol);
        }

        /// <summary>
        /// The hash comes from ValueType over the exact field values, not from the tolerance used
        /// by == and IsEqualTo, so two descriptors that compare equal may still hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    };
    #endregion

    #region Selected Object
    public sealed class CrossingOrWindowSelectedObject : SelectedObject
    {
        /// <summary>
        /// Stays null until SetPickPoints is called; GetPickPoints returns this same array
        /// instance, not a copy.
        /// </summary>
        private PickPointDescriptor[] mPickPtDesp;
        public CrossingOrWindowSelectedObject(ObjectId id, SelectionMethod method, IntPtr gsMarker)
            : base(id, method, gsMarker)
        { }

        /// <summary>
        /// The long marker is passed to the base unchanged; because of the Obsolete attribute, any
        /// call to this overload gets a compiler warning.
        /// </summary>
        [Obsolete("Use overload taking System::IntPtr instead.")]
        public CrossingOrWindowSelectedObject(ObjectId id, SelectionMethod method, long gsMarker)
            : base(id, method, gsMarker)
        { }

        internal void SetPickPoints(PickPointDescriptor[] value) { mPickPtDesp = value; }
        public PickPointDescriptor[] GetPickPoints() { return mPickPtDesp; }

        public override string ToString(System.IFormatProvider provider)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            sb.Append(base.ToString(provider));
            // A null array adds nothing. With two descriptors the output is "(" plus the base
            // text, then "(k,p,d)(k,p,d)" with no separator, then ")".
            if (this.mPickPtDesp != null)
                for (int i = 0; i < this.mPickPtDesp.Length; i++)
                    sb.Append(this.mPickPtDesp[i].ToString(provider));
            sb.Append(")");

            return sb.ToString();
        }
        public sealed override string ToString()
        {
            // A null provider makes string.Format use the current culture.
            return this.ToString((System.IFormatProvider)null);
        }
    }

    /// <summary>
    /// Same pick-point storage and text form as CrossingOrWindowSelectedObject, but for a subentity
    /// identified by a FullSubentityPath.
    /// </summary>
    public sealed class CrossingOrWindowSelectedSubObject : SelectedSubObject
    {
        private PickPointDescriptor[] mPickPtDesp;
        public CrossingOrWindowSelectedSubObject(FullSubentityPath path, SelectionMethod method, IntPtr gsMarker)
            : base(path, method, gsMarker)
        { }

        [Obsolete("Use overload taking System::IntPtr instead.")]
        public CrossingOrWindowSelectedSubObject(FullSubentityPath path, SelectionMethod method, long gsMarker)
            : base(path, method, gsMarker)
        { }

        internal void SetPickPoints(PickPointDescriptor[] value) { mPickPtDesp = value; }
        public PickPointDescriptor[] GetPickPoints() { return mPickPtDesp; }

        public override string ToString(System.IFormatProvider provider)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            sb.Append(base.ToString(provider));
            // Null pick points add nothing, so the result is then just the base text wrapped in
            // parentheses.
            if (this.mPickPtDesp != null)
                for (int i = 0; i < this.mPickPtDesp.Length; i++)
                    sb.Append(this.mPickPtDesp[i].ToString(provider));
            sb.Append(")");

            return sb.ToString();
        }
        public sealed override string ToString()
        {
            return this.ToString((System.IFormatProvider)null);
        }
    }
    #endregion
}

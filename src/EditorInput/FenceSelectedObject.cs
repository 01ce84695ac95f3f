/*
 * Represents one object picked by a fence selection. To the base selection data it adds the
 * pick-point descriptors where the fence crossed the object, and it formats both into a single
 * parenthesized string.
 */
using System;
using System.Text;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class FenceSelectedObject : SelectedObject
    {
        #region private member variables
        /// <summary>
        /// The same array reference is stored and returned, so changes made through
        /// GetIntersectionPoints are visible here too.
        /// </summary>
        private PickPointDescriptor[] m_descriptor;
        #endregion

        #region signatures
        public FenceSelectedObject(ObjectId id, SelectionMethod method, IntPtr gsMarker, PickPointDescriptor[] descriptors)
            : base(id, method, gsMarker)
        { m_descriptor = descriptors; }

        /// <summary>
        /// The 32-bit marker is widened to IntPtr before it reaches the base constructor.
        /// </summary>
        [Obsolete("Use overload taking System::IntPtr instead.")]
        public FenceSelectedObject(ObjectId id, SelectionMethod method, Int32 gsMarker, PickPointDescriptor[] descriptors)
            : base(id, method, (IntPtr)gsMarker)
        { m_descriptor = descriptors; }
        #endregion

        #region member functions
        public PickPointDescriptor[] GetIntersectionPoints() { return m_descriptor; }
        #endregion

        #region member overrides
        /// <summary>
        /// The output is the base text followed by each descriptor, all inside one pair of
        /// parentheses; a null descriptor array adds none.
        /// </summary>
        public override String ToString(IFormatProvider provider)
        {
            StringBuilder tmp = new StringBuilder();
            tmp.Append("(");
            tmp.Append(base.ToString(provider));
            // A foreach over null throws NullReferenceException, so a null array is swapped for an
            // empty one.
            foreach (PickPointDescriptor pptd in m_descriptor ?? new PickPointDescriptor[0])
                tmp.Append(pptd.ToString(provider));
            tmp.Append(")");
            return tmp.ToString();
        }

        public sealed override String ToString()
        {
            // Formats with a null provider.
            return ToString(null);
        }
        #endregion
    }
}

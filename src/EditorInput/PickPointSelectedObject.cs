/*
 * Pairs a selected object with the pick-point descriptor of the pick that selected it. The id,
 * selection method and marker go to the base selected object, and only the descriptor is kept
 * here. The descriptor is exposed through PickPoint and added to the base text by ToString.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class PickPointSelectedObject : SelectedObject
    {
        /// <summary>
        /// The descriptor passed to the constructor.
        /// </summary>
        PickPointDescriptor mPickPtDesp;
        public PickPointSelectedObject(ObjectId id, SelectionMethod method, IntPtr gsMarker, PickPointDescriptor descriptor) : base(id, method, gsMarker)
        {
            mPickPtDesp = descriptor;
        }
        /// <summary>
        /// Behaves like the IntPtr overload above; only the marker's type differs.
        /// </summary>
        [Obsolete("Use overload taking System::IntPtr instead.")]
        public PickPointSelectedObject(ObjectId id, SelectionMethod method, long gsMarker, PickPointDescriptor descriptor) : base(id, method, gsMarker)
        {
            mPickPtDesp = descriptor;
        }
        public override string ToString(System.IFormatProvider provider)
        {
            // The result is the base text and the descriptor inside one pair of parentheses,
            // shaped as (base,descriptor).
            return string.Format(provider, "({0},{1})", base.ToString(provider), mPickPtDesp);
        }
        public override sealed string ToString()
        {
            // A null provider is passed on, so the base text and descriptor use their own default
            // formatting.
            return ToString(null);
        }
        public PickPointDescriptor PickPoint
        {
            get {
                return mPickPtDesp;
            }
        }
    }
}

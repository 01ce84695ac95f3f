/*
 * Pairs a selected sub-entity, given by its full sub-entity path, with the pick-point descriptor
 * of the pick that selected it. The path, method and marker go to the base selected sub-object,
 * and the descriptor stays here. PickPoint exposes the descriptor, and ToString adds it to the
 * base text.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class PickPointSelectedSubObject : SelectedSubObject
    {
        /// <summary>
        /// The descriptor passed to the constructor.
        /// </summary>
        PickPointDescriptor mPickPtDesp;
        public PickPointSelectedSubObject(EvnoTec.ZaldeLix.DatabaseServices.FullSubentityPath path, SelectionMethod method, IntPtr gsMarker, PickPointDescriptor descriptor) : base(path, method, gsMarker)
        {
            mPickPtDesp = descriptor;
        }
        /// <summary>
        /// Same as the IntPtr overload except for the marker's type; the descriptor is stored the
        /// same way.
        /// </summary>
        [Obsolete("Use overload taking System::IntPtr instead.")]
        public PickPointSelectedSubObject(EvnoTec.ZaldeLix.DatabaseServices.FullSubentityPath path, SelectionMethod method, long gsMarker, PickPointDescriptor descriptor) : base(path, method, gsMarker)
        {
            mPickPtDesp = descriptor;
        }
        public override string ToString(System.IFormatProvider provider)
        {
            // Example shape: a base text B and descriptor D format as (B,D), using the given
            // provider for both.
            return string.Format(provider, "({0},{1})", base.ToString(provider), mPickPtDesp);
        }
        public override sealed string ToString()
        {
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

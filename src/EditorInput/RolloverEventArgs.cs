/*
 * Carries the picked and highlighted sub-entity paths of a rollover. Both are converted to managed
 * paths from native pointers when the args are built. Handlers may replace Highlighted, while
 * Picked stays as reported.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class RolloverEventArgs : EventArgs
    {
	    FullSubentityPath mPathHghlghted;
	    FullSubentityPath mPathPicked;
        internal unsafe RolloverEventArgs(ZcDbFullSubentPath* subEntityPath, ZcDbFullSubentPath* highlightPath)
        {
            // Both native paths go through the marshaler before the constructor returns, so the
            // args hold managed paths and no native pointers.
            IntPtr h = new IntPtr(subEntityPath);
            mPathPicked = Marshaler.CopyToManagedFullSubentityPath(h);
            h = new IntPtr(highlightPath);
            mPathHghlghted = Marshaler.CopyToManagedFullSubentityPath(h);
        }
        public FullSubentityPath Highlighted
        {
            get {
                return mPathHghlghted;
            }
            set {
                mPathHghlghted = value;
            }
        }
	    public FullSubentityPath Picked
        {
            get {
                return mPathPicked;
            }
        }
    }
}

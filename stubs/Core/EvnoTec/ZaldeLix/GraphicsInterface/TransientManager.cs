// Stand-in for the host's GraphicsInterface library: the transient graphics shown over the drawing
// in the current document's viewports, which the graphics system draws when they are added or
// updated.
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.GraphicsInterface
{
    public sealed class TransientManager
    {
        private static readonly TransientManager s_current = new TransientManager();

        private TransientManager()
        {
        }

        public static TransientManager CurrentTransientManager
        {
            get { return s_current; }
        }

        /// <summary>
        /// Shows the drawable in the viewports given (all viewports for an empty list); false when it
        /// is shown already.
        /// </summary>
        public bool AddTransient(Drawable drawable, TransientDrawingMode mode, int subDrawingMode, IntegerCollection viewportNumbers)
        {
            return HostTransients.Add(drawable, mode, subDrawingMode, viewportNumbers);
        }

        public bool EraseTransient(Drawable drawable, IntegerCollection viewportNumbers)
        {
            return HostTransients.Erase(drawable);
        }

        /// <summary>
        /// Draws the drawable again after it changed.
        /// </summary>
        public void UpdateTransient(Drawable drawable, IntegerCollection viewportNumbers)
        {
            HostTransients.Update(drawable);
        }
    }
}

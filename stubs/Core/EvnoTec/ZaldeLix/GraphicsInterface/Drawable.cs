// Stand-in for the host's GraphicsInterface library: the base of everything the graphics system
// draws; the system asks it for its attributes, then for its world and viewport graphics.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.GraphicsInterface
{
    public abstract class Drawable : RXObject
    {
        protected Drawable()
        {
        }

        protected internal Drawable(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// Sets the traits the drawable is drawn with and returns its attribute flags.
        /// </summary>
        protected internal abstract int SubSetAttributes(DrawableTraits traits);

        /// <summary>
        /// Draws the viewport-independent graphics; false asks for SubViewportDraw as well.
        /// </summary>
        protected internal abstract bool SubWorldDraw(WorldDraw wd);

        protected internal abstract void SubViewportDraw(ViewportDraw vd);

        /// <summary>
        /// The flags that tell which viewports need SubViewportDraw; by default every viewport does.
        /// </summary>
        protected internal virtual int SubViewportDrawLogicalFlags(ViewportDraw vd)
        {
            return 0;
        }
    }
}

// Stand-in for the host's GraphicsInterface library: the traits (colour, layer, linetype, ...) a drawable sets before it is drawn.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.GraphicsInterface
{
    public class DrawableTraits : RXObject
    {
        protected internal DrawableTraits(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }
}

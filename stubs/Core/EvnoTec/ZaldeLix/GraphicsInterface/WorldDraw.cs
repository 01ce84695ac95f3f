// Stand-in for the host's GraphicsInterface library: the context a drawable draws its viewport-independent graphics into.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.GraphicsInterface
{
    public class WorldDraw : RXObject
    {
        protected internal WorldDraw(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }
}

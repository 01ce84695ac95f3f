// Stand-in for the host's GraphicsInterface library: the context a drawable draws its graphics for one viewport into.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.GraphicsInterface
{
    public class ViewportDraw : RXObject
    {
        protected internal ViewportDraw(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }
}

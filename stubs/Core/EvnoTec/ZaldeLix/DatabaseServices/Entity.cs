// Stand-in for the host's drawing database: the base of the objects drawn in a drawing.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class Entity : RXObject
    {
        protected Entity()
        {
        }

        /// <summary>
        /// Wraps the native entity at the pointer; with autoDelete the wrapper frees it when
        /// disposed.
        /// </summary>
        protected internal Entity(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }
    }
}

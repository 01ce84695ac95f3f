/*
 * Wraps an unmanaged plot object as an RXObject, passing pointer ownership through autoDelete and
 * exposing the raw native pointer.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    [Wrapper("AcEditor")]
    internal class PLObject : RXObject
    {
        public PLObject(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete)
            : base(unmanagedPointer, autoDelete) {}

        /// <summary>
        /// Reinterprets the base unmanaged pointer as the native plot type.
        /// </summary>
        internal unsafe ZcPlObject* GetImpObj()
        {
            return (ZcPlObject*)base.UnmanagedObject.ToPointer();
        }
    }
}

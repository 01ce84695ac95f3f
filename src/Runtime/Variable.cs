using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    /// <summary>
    /// A system variable of the host, as SystemVariableEnumerator reports it.
    /// </summary>
    [Wrapper("ZcRxVariable")]
    public sealed class Variable : DisposableWrapper
    {
        internal Variable(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        internal unsafe ZcRxVariable* GetImpObj()
        {
            return (ZcRxVariable*)UnmanagedObject.ToPointer();
        }

        /// <summary>
        /// The variable's name in capitals.
        /// </summary>
        public unsafe string Name
        {
            get
            {
                return GetImpObj()->name();
            }
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            NativeMethods.delete(GetImpObj(), (ulong)sizeof(ZcRxVariable));
        }
    }
}

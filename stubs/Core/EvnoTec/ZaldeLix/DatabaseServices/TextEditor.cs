// Stand-in for the host's drawing database: the base of the text editors over MText.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class TextEditor : DisposableWrapper
    {
        protected internal TextEditor(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// The native editor; the wrapper is kept alive until the pointer has been read.
        /// </summary>
        protected internal unsafe void* GetImpObj()
        {
            GC.KeepAlive(this);
            return UnmanagedObject.ToPointer();
        }
    }
}

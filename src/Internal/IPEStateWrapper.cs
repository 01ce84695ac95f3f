/*
 * Wraps a native IPEState pointer; the base class keeps it, DeleteUnmanagedObject passes it to
 * IPEStateUtils.Delete, and IPEStateUtils.Copy backs Clone.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
  [Wrapper("IPEState")]
  public sealed partial class IPEStateWrapper : DisposableWrapper, ICloneable
  {
    /// <summary>
    /// Casts the base IntPtr without checks, so the result is a null pointer when the handle is
    /// IntPtr.Zero.
    /// </summary>
    internal unsafe IPEState* GetUnmanagedObject() => (IPEState*) base.UnmanagedObject.ToPointer();
    protected internal IPEStateWrapper(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete) { }
    protected override unsafe void DeleteUnmanagedObject() => IPEStateUtils.Delete(GetUnmanagedObject());
    public unsafe object Clone() => new IPEStateWrapper(IPEStateUtils.Copy(GetUnmanagedObject()), true);
  }
}

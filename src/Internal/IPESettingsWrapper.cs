/*
 * Wraps a native IPESettings pointer: DisposableWrapper holds the pointer, DeleteUnmanagedObject
 * hands it to IPEStateUtils.Delete, and Clone wraps a copy.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
  [Wrapper("IPESettings")]
  public sealed partial class IPESettingsWrapper : DisposableWrapper, ICloneable
  {
    internal unsafe IPESettings* GetUnmanagedObject() => (IPESettings*) base.UnmanagedObject.ToPointer();
    /// <summary>
    /// U1 marshals autoDelete as a one-byte boolean; both arguments pass unchanged to the
    /// DisposableWrapper constructor.
    /// </summary>
    protected internal IPESettingsWrapper(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete) { }
    protected override unsafe void DeleteUnmanagedObject() => IPEStateUtils.Delete(GetUnmanagedObject());
    public unsafe object Clone() => new IPESettingsWrapper(IPEStateUtils.Copy(GetUnmanagedObject()), true);
  }
}

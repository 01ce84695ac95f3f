/*
 * Wraps a native IPEParaState pointer kept by DisposableWrapper; deletion goes through
 * IPEStateUtils.Delete and cloning through IPEStateUtils.Copy.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
  [Wrapper("IPEParaState")]
  public sealed partial class IPEParagraphStateWrapper : DisposableWrapper, ICloneable
  {
    internal unsafe IPEParaState* GetUnmanagedObject() => (IPEParaState*) base.UnmanagedObject.ToPointer();
    protected internal IPEParagraphStateWrapper(IntPtr unmanagedObjPtr, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedObjPtr, autoDelete) { }
    protected override unsafe void DeleteUnmanagedObject() => IPEStateUtils.Delete(GetUnmanagedObject());
    /// <summary>
    /// Returns object as ICloneable requires, so callers must cast; the copied pointer is wrapped
    /// with autoDelete set to true.
    /// </summary>
    public unsafe object Clone() => new IPEParagraphStateWrapper(IPEStateUtils.Copy(GetUnmanagedObject()), true);
  }
}

/*
 * Wraps a native IPEDimState pointer the same way the character-state wrapper does. The typed
 * pointer comes from the base handle, release goes through IPEStateUtils.Delete, and Clone wraps
 * an IPEStateUtils.Copy result with autoDelete true, so the new wrapper owns the copy.
 */
using System;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// 表示多行文字原始的标注对象动态特性
    /// </summary>
    [Wrapper("IPEDimState")]
    public sealed class IPEDimensionStateWrapper : DisposableWrapper, ICloneable
    {
        internal unsafe IPEDimState* GetUnmanagedObject()
        {
            return (IPEDimState*)this.UnmanagedObject.ToPointer();
        }

        protected internal IPEDimensionStateWrapper(IntPtr unmanagedObjPtr, bool autoDelete)
            : base(unmanagedObjPtr, autoDelete)
        {
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            IPEStateUtils.Delete(GetUnmanagedObject());
        }

        public unsafe object Clone()
        {
            return new IPEDimensionStateWrapper(IPEStateUtils.Copy(GetUnmanagedObject()), true);
        }
    }
}

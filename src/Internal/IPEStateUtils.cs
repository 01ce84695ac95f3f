using System;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// What the five IPE state wrappers share: a copy of a native state in a block of its own, for
    /// the clone that owns it, and the deletion of a state its wrapper owns.
    /// </summary>
    internal static unsafe class IPEStateUtils
    {
        internal static IntPtr Copy<T>(T* pState) where T : unmanaged
        {
            T* pCopy = (T*)NativeMethods.@new((ulong)sizeof(T));
            Module1.IPEState_copy(pCopy, pState);
            return new IntPtr(pCopy);
        }

        internal static void Delete<T>(T* pState) where T : unmanaged
        {
            NativeMethods.delete(pState, (ulong)sizeof(T));
        }
    }
}

/*
 * Wraps native monitored system variable interfaces in DisposableWrapper subclasses. Each
 * GetImpObj reinterprets the held unmanaged handle as the matching native interface pointer, or
 * returns null when the handle is zero. The value wrapper lets the caller choose the auto-delete
 * flag and defaults it to false, while the variable wrapper and the non-monitored enumerator pass
 * true to the base.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;


#pragma warning disable 1591
namespace EvnoTec.ZaldeLix.Internal
{
    #region class MonitoredSysvarValueWrapper
    public class MonitoredSysvarValueWrapper : DisposableWrapper
    {
        /// <summary>
        /// Callers must check for null before dereferencing, because a zero handle yields a null
        /// pointer rather than an exception.
        /// </summary>
        internal unsafe IZcMonitoredSysvarValue* GetImpObj()
        {
            if (IntPtr.Zero == UnmanagedObject)
                return null;
            return (IZcMonitoredSysvarValue*)UnmanagedObject.ToPointer();
        }
        public MonitoredSysvarValueWrapper(IntPtr p, bool _auto_delete) :
            base(p, _auto_delete)
        { }

        /// <summary>
        /// Equivalent to the two-argument constructor with _auto_delete set to false.
        /// </summary>
        public MonitoredSysvarValueWrapper(IntPtr p) :
            base(p, false)
        { }

        protected override void DeleteUnmanagedObject()
        {
        }
    }
    #endregion

    #region class MonitoredSysvarWrapper
    public class MonitoredSysvarWrapper : DisposableWrapper
    {
        internal unsafe IZcMonitoredSysvar* GetImpObj()
        {
            if (IntPtr.Zero == UnmanagedObject)
                return null;
            return (IZcMonitoredSysvar*)UnmanagedObject.ToPointer();
        }

        public MonitoredSysvarWrapper(IntPtr p) :
            base(p, true)
        { }

        protected override void DeleteUnmanagedObject()
        {
        }

    }
    #endregion

    #region class NonMonitoredSysvarEnumerator
    public class NonMonitoredSysvarEnumerator : DisposableWrapper
    {
        internal unsafe IZcSysvarMonitorIteratorExtend* GetImpObj()
        {
            if (IntPtr.Zero == UnmanagedObject)
                return null;
            return (IZcSysvarMonitorIteratorExtend*)UnmanagedObject.ToPointer();
        }

        public NonMonitoredSysvarEnumerator(IntPtr p) :
            base(p, true)
        { }

        protected override void DeleteUnmanagedObject()
        {
        }
    }
    #endregion
}
#pragma warning restore 1591

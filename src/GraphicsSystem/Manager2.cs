/*
 * Wraps a native ZcGsManager2 pointer in a Manager subclass, and defines event arguments that
 * carry a View together with its ViewUpdateFlags.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    public class Manager2 : Manager
    {
        protected override void DeleteUnmanagedObject()
        {

        }

        /// <summary>
        /// Reinterprets the stored unmanaged handle as a ZcGsManager2 pointer, with no type check;
        /// callers must be in an unsafe context.
        /// </summary>
        unsafe internal ZcGsManager2* GetImpObj()
        {
            return (ZcGsManager2*)(UnmanagedObject.ToPointer());
        }

        protected internal Manager2(IntPtr unmanagedPointer)
           : base(unmanagedPointer)
        {

        }
    }

    public sealed class ViewUpdateEventArgs : EventArgs
    {
        internal ViewUpdateEventArgs(View view, ViewUpdateFlags ViewUpdateFlags)
        {
            m_view = view;
            m_viewUpdateFlags = ViewUpdateFlags;
        }

        /// <summary>
        /// The parameterless form leaves View null and the flags at their default value.
        /// </summary>
        public ViewUpdateEventArgs()
        {
     
        }

        public ViewUpdateFlags viewUpdateFlags
        {
            get
            {
                return m_viewUpdateFlags;
            }
        }

        public View View
        {
            get
            {
                return m_view;
            }
        }

        private View m_view;
        private ViewUpdateFlags m_viewUpdateFlags;
    }
}

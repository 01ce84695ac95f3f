// Stand-in for the host's Runtime library: the base of every managed wrapper around a native object.
using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    public abstract class DisposableWrapper : MarshalByRefObject, IDisposable
    {
        private IntPtr m_imp;
        private bool m_autoDelete;

        protected DisposableWrapper()
        {
        }

        protected DisposableWrapper(IntPtr unmanagedPointer, bool autoDelete)
        {
            m_imp = unmanagedPointer;
            m_autoDelete = autoDelete;
        }

        ~DisposableWrapper()
        {
            Dispose(false);
        }

        public IntPtr UnmanagedObject
        {
            get { return m_imp; }
        }

        public bool AutoDelete
        {
            get { return m_autoDelete; }
            protected set { m_autoDelete = value; }
        }

        public bool IsDisposed
        {
            get { return m_imp == IntPtr.Zero; }
        }

        protected internal void Attach(IntPtr unmanagedPointer, bool autoDelete)
        {
            m_imp = unmanagedPointer;
            m_autoDelete = autoDelete;
        }

        protected internal IntPtr Detach()
        {
            IntPtr imp = m_imp;
            m_imp = IntPtr.Zero;
            m_autoDelete = false;
            return imp;
        }

        protected abstract void DeleteUnmanagedObject();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_imp != IntPtr.Zero && m_autoDelete)
            {
                DeleteUnmanagedObject();
            }
            m_imp = IntPtr.Zero;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections;

namespace EvnoTec.ZaldeLix.Runtime
{
    /// <summary>
    /// Enumerator over system variables.
    /// </summary>
    [Wrapper("ZcEdSysVarIterator")]
    public sealed class SystemVariableEnumerator : DisposableWrapper, IEnumerator
    {
        #region IEnumerator Members

        /// <summary>
        /// True until the first MoveNext call and again after Reset, so that call reads the
        /// starting position instead of stepping past it.
        /// </summary>
        private bool m_bBeforeFirst;

        /// <summary>
        /// Constructor of SystemVariableEnumerator
        /// </summary>
        /// <param name="unmanagedPointer"></param>
        /// <param name="autoDelete"></param>
        protected internal SystemVariableEnumerator(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
            // If anything after the base constructor fails, Dispose(true) releases the wrapper so
            // a half-built enumerator is never handed out.
            bool bSucceeded = false;
            try
            {
                m_bBeforeFirst = true;
                bSucceeded = true;
            }
            finally
            {
                if (!bSucceeded)
                    Dispose(true);
            }
        }

        /// <summary>
        /// Enumerates the host's system variables, before the first one.
        /// </summary>
        public unsafe SystemVariableEnumerator()
            : this((IntPtr)Module1.zcedCreateSysVarIterator(), true)
        {
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            NativeMethods.delete(GetImpObj(), (ulong)sizeof(ZcEdSysVarIterator));
        }

        internal unsafe ZcEdSysVarIterator* GetImpObj()
        {
            IntPtr objPtr = UnmanagedObject;
            return (ZcEdSysVarIterator*)objPtr.ToPointer();
        }

        /// <summary>
        /// Moves the iterator forward to the next system variable.
        /// </summary>
        /// <returns></returns>
        public unsafe bool MoveNext()
        {
            // The first call only clears the flag; every later call steps with gel before testing.
            if (m_bBeforeFirst)
            {
                m_bBeforeFirst = false;
            }
            else
            {
                Module1.gel(GetImpObj());
            }
            // The same gek test guards Current, so Current succeeds exactly when the last MoveNext
            // returned true.
            return (!Module1.gek(GetImpObj()));
        }
        /// <summary>
        /// Resets the iterator to the beginning of the collection.
        /// </summary>
        public unsafe void Reset()
        {
            // After gej and the flag reset, the next MoveNext again reads the first position
            // without stepping.
            Module1.gej(GetImpObj());
            m_bBeforeFirst = true;
        }
        #endregion

        #region IEnumerator Members

        /// <summary>
        /// Gets the current system variable in the collection.
        /// </summary>
        public unsafe Variable Current
        {
            get 
            { 
                // Throws before the first MoveNext and after MoveNext returns false. Each read
                // builds a new Variable with autoDelete true.
                if (!m_bBeforeFirst && !Module1.gek(GetImpObj()))
                {
                    IntPtr unmanagePointer = new IntPtr(Module1.gei(GetImpObj()));
                    return new Variable(unmanagePointer, true); 
                }
                else
                    throw new InvalidOperationException();
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

        #endregion
    }
}

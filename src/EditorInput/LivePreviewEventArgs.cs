/*
 * Event data for live-preview and recording events. It holds the document the event concerns,
 * optional caller parameters, an AbortPreview flag read back by LivePreview's will-start
 * callbacks, and a CommandParameter found by searching the parameters. LockDocument hands out a
 * disposable write lock on that document through the nested LivePreviewDocLock, which owns a
 * native lock object and releases it on dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed partial class LivePreviewEventArgs : EventArgs
    {
        #region private member variables
        private bool m_abortPreview;
        private Document m_document;
        private object[] m_parameters;
        private object m_commandParameter;
        #endregion

        #region signatures

        #region handle LivePreviewDocLock
        private sealed partial class LivePreviewDocLock : IDisposable
        {
            #region private member variables
            /// <summary>
            /// Owned by this object; null once released.
            /// </summary>
            private unsafe ZcAxDocLock* m_pDocLock;
            #endregion

            #region private local functions
            private void CleanUp()
            {
                FinalClean();
            }

            /// <summary>
            /// Releases the native lock once; later calls find it gone.
            /// </summary>
            private unsafe void FinalClean()
            {
                if (null != m_pDocLock)
                {
                    ZcAxDocLock* pDocLock = m_pDocLock;
                    // Cleared first, so the field never points at a lock that is being or has been
                    // destroyed.
                    m_pDocLock = null;
                    // Runs the destructor and then frees the memory, the reverse of the
                    // allocate-then-construct pair in the constructor.
                    Module1.ZcAxDocLock_Destruct(pDocLock);
                    Module1.delete((void*)pDocLock, (ulong)sizeof(ZcAxDocLock));
                }
            }
            #endregion

            #region signatures
            /// <summary>
            /// Locks the document for writing until this object is disposed.
            /// </summary>
            internal unsafe LivePreviewDocLock(Document document)
            {
                if (null == document)
                    throw new ArgumentNullException("document");
                // Raw native memory, which the next line constructs in place around the native
                // document.
                ZcAxDocLock* memory = (ZcAxDocLock*)Module1.@new((ulong)sizeof(ZcAxDocLock));
                m_pDocLock = Module1.ZcAxDocLock_Construct(memory, document.GetImpObj());
            }
            #endregion

            #region signatures
            [HandleProcessCorruptedStateExceptions]
            protected void Dispose([MarshalAs(UnmanagedType.U1)] bool
                 disposing)
            {
                // Both paths release the native lock, since CleanUp only calls FinalClean.
                if (disposing)
                    CleanUp();
                else
                    FinalClean();
            }

            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }
        #endregion

        internal unsafe LivePreviewEventArgs(ZcApDocument* pDoc)
        {
            this.m_document = null;
            this.m_parameters = null;
            // Stays null so that CommandParameter can fill it in on first read.
            this.m_commandParameter = null;

            // The native document pointer is wrapped through Document.Create; these arguments
            // carry no parameters.
            this.CommonConstructor(Document.Create(
                new IntPtr(pDoc)), null);
        }

        public LivePreviewEventArgs(Document document, params object[] parameters)
        {
            this.m_document = null;
            this.m_parameters = null;
            this.m_commandParameter = null;

            this.CommonConstructor(document, parameters);
        }

        public LivePreviewEventArgs(params Object[] parameters)
        {
            this.m_document = null;
            this.m_parameters = null;
            this.m_commandParameter = null;

            // Uses whichever MDI document is active at construction time.
            this.CommonConstructor(EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument, parameters);
        }

        public LivePreviewEventArgs()
        {
            this.m_document = null;
            this.m_parameters = null;
            this.m_commandParameter = null;

            this.CommonConstructor(EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument, null);
        }
        #endregion

        #region private local functions
        private void CommonConstructor(Document document, object[] parameters)
        {
            // Every instance starts with AbortPreview false, so handlers must opt in to aborting.
            this.AbortPreview = false;
            this.m_document = document;
            this.m_parameters = parameters;
        }

        private object GetParameterValue(object parameter)
        {
            // Uses TypeDescriptor to look up a property named CommandParameter on the parameter,
            // ignoring case, so any object exposing such a property qualifies; without one the
            // result is null.
            PropertyDescriptor pd = TypeDescriptor.GetProperties(parameter).Find("CommandParameter", true);
            if (null == pd)
                return null;
            else
                return pd.GetValue(parameter);
        }
        #endregion

        #region member functions
        public IDisposable LockDocument()
        {
            // A null document makes LivePreviewDocLock throw ArgumentNullException. Callers
            // dispose the result, typically with using, to release the lock.
            return new LivePreviewDocLock(m_document);
        }
        #endregion

        #region memeber properties
        public object CommandParameter
        {
            get
            {
                // Only a non-null result is cached; when no parameter yields a value, every read
                // searches again.
                if (null == m_commandParameter)
                {
                    object[] _params = m_parameters;
                    if (null != _params)
                        for (int i = 0; i < _params.Length; i++)
                        {
                            // The first non-null value wins: for parameters {a, b}, where a lacks
                            // the property and b's value is 5, the result is 5 and the loop stops.
                            object retValue = GetParameterValue(m_parameters[i]);
                            if (null != (m_commandParameter = retValue))
                                break;
                        }
                }
                return m_commandParameter;
            }
        }

        /// <summary>
        /// To get the parameter
        /// </summary>
        public object[] Parameters
        {
            get
            {
                return m_parameters;
            }
        }

        /// <summary>
        /// To get document
        /// </summary>
        public Document Document
        {
            get
            {
                return m_document;
            }
        }

        /// <summary>
        /// To set/get whether abort preview
        /// </summary>
        public bool AbortPreview
        {
            // LivePreview's will-start callbacks read this after all handlers have run, to choose
            // the status they return to the host.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_abortPreview;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_abortPreview = value;
            }
        }
        #endregion
    }
}

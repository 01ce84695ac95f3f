/*
 * Keeps one instance of a given type for each document. The constructor subscribes to the document
 * manager's created and to-be-destroyed events. Creation builds an instance through AddDocument,
 * and destruction disposes the mapped instance when it is IDisposable and drops the entry.
 * Documents open before construction get an instance only through a direct AddDocument call.
 * Dispose unsubscribes both handlers and leaves any mapped instances as they are.
 */
namespace EvnoTec.ZaldeLix.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using System.Security.Permissions;
    using EvnoTec.ZaldeLix.ApplicationServices;
    using Application = EvnoTec.ZaldeLix.ApplicationServices.Core.Application;

    internal partial class PerDocumentUserClassHandler : IDisposable
    {
      private Type m_customClassType;
      /// <summary>
      /// Maps each document to its instance; there is at most one per document, since AddDocument
      /// skips documents already present.
      /// </summary>
      Dictionary<Document, object> m_map;


      public PerDocumentUserClassHandler(Type customClassType) {
          m_customClassType = customClassType;

          m_map = new Dictionary<Document, object>();

          Application.DocumentManager.DocumentToBeDestroyed += new DocumentCollectionEventHandler(OnDocumentToBeDestroyed);
          Application.DocumentManager.DocumentCreated += new DocumentCollectionEventHandler(OnDocumentCreated);
      }

        private void DetachFromDocumentManager() {
            // New delegates over the same handlers compare equal to the subscribed ones, so these
            // removals detach them.
            Application.DocumentManager.DocumentToBeDestroyed -= new DocumentCollectionEventHandler(OnDocumentToBeDestroyed);
            Application.DocumentManager.DocumentCreated -= new DocumentCollectionEventHandler(OnDocumentCreated);
        }

#region IDisposable
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                DetachFromDocumentManager();
            }
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
#endregion    

        /// <summary>
        /// Creates the document's object through the type's constructor that takes the Document.
        /// </summary>
        internal void AddDocument(Document document)
        {
            if (!m_map.ContainsKey(document))
            {
                // Activator looks for a constructor that accepts the document; a type without one
                // throws MissingMethodException here, and no entry is added.
                m_map.Add(document, Activator.CreateInstance(m_customClassType, new object[] { document }));
            }
        }

        void OnDocumentCreated(object sender, DocumentCollectionEventArgs e)
        {
            AddDocument(e.Document);
        }


        /// <summary>
        /// Disposes the object mapped to the closing document when it is IDisposable, then removes
        /// its entry.
        /// </summary>
        void OnDocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
            object value = null;

            if (m_map.TryGetValue(e.Document, out value))
            {
                IDisposable instance = value as IDisposable;
                if (null != instance)
                    instance.Dispose();
            
                m_map.Remove(e.Document);
            }
        }
    }
}

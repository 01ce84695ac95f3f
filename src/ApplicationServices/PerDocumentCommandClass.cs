/*
 * Supplies the object that a command method runs on, keeping one instance of the command's class
 * per document. GetTarget looks up the active document in a dictionary and creates the instance
 * the first time that document needs it. The DocumentToBeDestroyed handler removes that document's
 * instance and disposes it when it is disposable. The constructor subscribes to the document
 * manager, and Dispose undoes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Instance commands of one class: each document gets its own instance of the class, created
    /// when a command first runs in that document and dropped when the document is destroyed.
    /// </summary>
    internal class PerDocumentCommandClass : CommandClass
    {
        /// <summary>
        /// Maps each document to its command-class instance; entries are removed only by
        /// OnDocumentToBeDestroyed.
        /// </summary>
        private Dictionary<Document, object> mInstances = new Dictionary<Document, object>();

        public PerDocumentCommandClass()
        {
            // This subscription ties the object to the document manager until Dispose removes it.
            EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.DocumentToBeDestroyed += new DocumentCollectionEventHandler(OnDocumentToBeDestroyed);
        }

        protected override object GetTarget(MethodInfo method)
        {
            // The active document is used as a dictionary key, so it must not be null here,
            // because Dictionary rejects null keys.
            Document document = EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            object instance;
            if (!mInstances.TryGetValue(document, out instance))
            {
                // Activator.CreateInstance(Type) needs a public parameterless constructor on the
                // command class and throws without one.
                instance = Activator.CreateInstance(method.ReflectedType);
                mInstances.Add(document, instance);
            }
            return instance;
        }

        private void OnDocumentToBeDestroyed(object sender, DocumentCollectionEventArgs e)
        {
            object instance;
            if (mInstances.TryGetValue(e.Document, out instance))
            {
                // The entry is removed before Dispose runs, so a Dispose that throws still leaves
                // the dictionary without the dead document.
                mInstances.Remove(e.Document);
                IDisposable disposable = instance as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate built for the same method and target compares equal to the one
                // added in the constructor, so this removes that subscription.
                EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.DocumentToBeDestroyed -= new DocumentCollectionEventHandler(OnDocumentToBeDestroyed);
            }
            base.Dispose(disposing);
        }
    }
}

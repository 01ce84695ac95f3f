using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Internal.IFC
{
    /// <summary>
    /// The IFC module's entry point: keeps the IFC data of the documents it is started for,
    /// collects the modification records the host reports for their databases and tells the
    /// listeners.
    /// </summary>
    public static class IFCServices
    {
        private static ModificationRecordsEventHandler m_modificationRecordsCollected;

        /// <summary>
        /// Raised with the records just collected for a document; the sender is its IFCDocData.
        /// </summary>
        public static event ModificationRecordsEventHandler ModificationRecordsCollected
        {
            add { m_modificationRecordsCollected += value; }
            remove { m_modificationRecordsCollected -= value; }
        }

        public static void Initialize()
        {
            IFCDocDataManager.InitDocDataManager();
        }

        public static void Terminate()
        {
            IFCDocDataManager.UnInitDocDataManager();
        }

        /// <summary>
        /// Starts collecting records for the document, whose native database is database.
        /// </summary>
        public static IFCDocData AddDocument(Document doc, IntPtr database)
        {
            return IFCDocDataManager.AddIFCDocData(database, doc);
        }

        public static IFCDocData GetDocData(Document doc)
        {
            return IFCDocDataManager.GetIFCDocData(doc);
        }

        public static void RemoveDocument(IntPtr database)
        {
            IFCDocDataManager.RemoveIFCDocData(database);
        }

        /// <summary>
        /// The host reports a node added to or removed from a drawing's IFC tree. A database with
        /// no kept document is ignored. newState "0" or "false" means the node is hidden.
        /// </summary>
        internal static unsafe void CollectModificationRecordNew(ZcDbDatabase* pDb, ZcString* handle, ZcString* parentNode, ZcString* name, ZcString* newState, IFCModificationRecord.ModificationAction action)
        {
            IFCDocData data = IFCDocDataManager.GetIFCDocData(new IntPtr(pDb));
            if (null == data)
            {
                return;
            }
            string state = Text(newState);
            bool isVisible = !(state == "0" || string.Equals(state, "false", StringComparison.OrdinalIgnoreCase));
            IFCModificationRecord record = new IFCModificationRecord(Text(handle), Text(parentNode), Text(name), action == IFCModificationRecord.ModificationAction.Add, isVisible, action);
            data.AddModificationRecord(record);
            if (null != m_modificationRecordsCollected)
            {
                m_modificationRecordsCollected(data, new ModificationRecordCollectionEventArgs(new List<IFCModificationRecord> { record }));
            }
        }

        private static unsafe string Text(ZcString* text)
        {
            return null == text ? null : new string(Module1.fji(text));
        }
    }
}

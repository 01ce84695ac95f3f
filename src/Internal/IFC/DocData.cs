/*
 * Tracks IFC change state per document. IFCDocData keeps dirty flags, a node count and an ordered
 * list of modification records. The static IFCDocDataManager maps native database pointers to
 * documents, and documents to their IFCDocData, so lookups by pointer go pointer → document →
 * data. InitDocDataManager must run before anything is stored. UnInitDocDataManager empties both
 * maps and then drops them, so later lookups return null.
 */
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Internal.IFC;

namespace EvnoTec.ZaldeLix.Internal.IFC
{
    /// <summary>
    /// mIsModified turns true on any change, while the other two flags record which kind of change
    /// happened.
    /// </summary>
    public class IFCDocData
    {
        private bool mIsModified;
        private bool mIsPropertyChanged;
        private bool mIsNeedRefreshAll;
        private int mIFCNodesNum;
        private List<IFCModificationRecord> mModificationRecords;

        public IFCDocData()
        {
            mModificationRecords = new List<IFCModificationRecord>();
            mIFCNodesNum = 0;
            mIsModified = false;
            mIsPropertyChanged = false;
            mIsNeedRefreshAll = false;
        }

        /// <summary>
        /// Returns the live list itself, so callers that add to it directly leave mIsModified
        /// unchanged.
        /// </summary>
        public List<IFCModificationRecord> GetModificationRecords()
        {
            return mModificationRecords;
        }

        public int GetModificationRecordsNum()
        {
            List<IFCModificationRecord> records = mModificationRecords;
            if (null != records)
                return records.Count;

            return 0;
        }

        /// <summary>
        /// Records keep insertion order and mark the data modified.
        /// </summary>
        public void AddModificationRecord(IFCModificationRecord record)
        {
            List<IFCModificationRecord> records = mModificationRecords;
            if (null != records)
            {
                records.Add(record);
                mIsModified = true;
            }
        }

        public void SetPropertyChanged()
        {
            mIsPropertyChanged = true;
            mIsModified = true;
        }

        /// <summary>
        /// Drops pending records and leaves a single Reset record with null handle, parent and
        /// name. For example, three pending Add records become one Reset.
        /// </summary>
        public void SetNeedRefreshAll()
        {
            mIsNeedRefreshAll = true;
            mIsModified = true;

            List<IFCModificationRecord> records = mModificationRecords;
            if (null != records)
            {
                records.Clear();
                mModificationRecords.Add(new IFCModificationRecord(null, null, null, false, false, IFCModificationRecord.ModificationAction.Reset));
            }
        }
        
        public int GetIFCNodesNum()
        {
            return mIFCNodesNum;
        }
        
        /// <summary>
        /// Stored as given, with no range check; ClearModifiedState leaves it unchanged.
        /// </summary>
        public void SetIFCNodesNum(int number)
        {
            mIFCNodesNum = number;
        }

        public bool IsModified()
        {
            return mIsModified;
        }

        public bool IsPropertyChanged()
        {
            return mIsPropertyChanged;
        }

        public bool IsNeedRefreshAll()
        {
            return mIsNeedRefreshAll;
        }

        /// <summary>
        /// Resets all three flags and empties the records, but keeps the node count.
        /// </summary>
        public void ClearModifiedState()
        {
            mIsModified = false;
            mIsPropertyChanged = false;
            mIsNeedRefreshAll = false;

            List<IFCModificationRecord> records = mModificationRecords;
            if (null != records)
            {
                records.Clear();
            }
        }

    }

    public class IFCModificationRecord
    {
        public string Handle;
        public string ParentHandle;
        public string Name;
        public bool IsAdded;
        public bool IsVisible;
        public ModificationAction Action;

        public IFCModificationRecord(string handle, string parentHandle, string name, bool isAdded, bool isVisible, ModificationAction action)
        {
            Handle = handle;
            ParentHandle = parentHandle;
            Name = name;
            IsAdded = isAdded;
            IsVisible = isVisible;
            Action = action;
        }
        
        /// <summary>
        /// Explicit values 0 to 3 fix the numeric meaning of each action.
        /// </summary>
        public enum ModificationAction
        {
            Add = 0,
            Remove = 1,
            Modify = 2,
            Reset = 3
        }
    }

    public sealed class ModificationRecordCollectionEventArgs : EventArgs
    {
        private List<IFCModificationRecord> mRecords;

        /// <summary>
        /// Keeps the same list reference, so clearing the source list later also empties Records.
        /// </summary>
        internal ModificationRecordCollectionEventArgs(List<IFCModificationRecord> records)
        {
            mRecords = records;
        }

        public List<IFCModificationRecord> Records

        {
            get
            {
                return mRecords;
            }
        }
    }

    class IFCDocDataManager
    {
        static bool mIsModified;
        /// <summary>
        /// Native database pointer to the owning document; several pointers may map to one
        /// document.
        /// </summary>
        static Dictionary<IntPtr, Document> mIFCDocDBDic;
        static Dictionary<Document, IFCDocData> mIFCDocDataDic;

        /// <summary>
        /// Replaces both maps with new empty ones, discarding any earlier entries.
        /// </summary>
        public static void InitDocDataManager()
        {
            mIsModified = false;
            mIFCDocDataDic = new Dictionary<Document, IFCDocData>();
            mIFCDocDBDic = new Dictionary<IntPtr, Document>();
        }

        /// <summary>
        /// Starts keeping data for the document whose database is pDb and returns it; a document
        /// already kept keeps its data. Nothing is kept before InitDocDataManager.
        /// </summary>
        public static IFCDocData AddIFCDocData(IntPtr pDb, Document doc)
        {
            if (null == mIFCDocDataDic || null == doc)
            {
                return null;
            }
            // Registering a pointer again overwrites its document. A document already present
            // keeps its existing data, so pointers that share a document share one IFCDocData.
            mIFCDocDBDic[pDb] = doc;
            if (!mIFCDocDataDic.ContainsKey(doc))
            {
                mIFCDocDataDic[doc] = new IFCDocData();
            }
            return mIFCDocDataDic[doc];
        }

        public static void UnInitDocDataManager()
        {
            // Empties the maps before dropping them.
            ClearIFCDocData();

            mIFCDocDataDic = null;
            mIFCDocDBDic = null;
        }
        
        /// <summary>
        /// Returns null when the pointer is unknown or its document has no data.
        /// </summary>
        public static IFCDocData GetIFCDocData(IntPtr pDb)
        {
            var doc = GetDoc(pDb);
            if (null != doc)
            {
                return GetIFCDocData(doc);
            }

            return null;
        }
        
        public static IFCDocData GetIFCDocData(Document doc)
        {
            // doc must not be null while initialized, since Dictionary.ContainsKey throws on a
            // null key.
            if (null != mIFCDocDataDic && mIFCDocDataDic.ContainsKey(doc))
            {
                return mIFCDocDataDic[doc];
            }

            return null;
        }
        
        public static void RemoveIFCDocData(IntPtr pDb)
        {
            var doc = GetDoc(pDb);
            // Only the given pointer's mapping is removed. Other pointers to the same document
            // still resolve, but then find no data and yield null.
            if (null != doc && null != mIFCDocDataDic && mIFCDocDataDic.ContainsKey(doc))
            {
                mIFCDocDataDic.Remove(doc);
                mIFCDocDBDic.Remove(pDb);
            }
        }
        
        /// <summary>
        /// Each map is checked for null, so this also runs before Init or after UnInit; the maps
        /// stay allocated.
        /// </summary>
        public static void ClearIFCDocData()
        {
            if (null != mIFCDocDataDic)
            {
                mIFCDocDataDic.Clear();
            }

            if (null != mIFCDocDBDic)
            {
                mIFCDocDBDic.Clear();
            }
        }

        /// <summary>
        /// Null when the pointer is unregistered or the manager is not initialized.
        /// </summary>
        private static Document GetDoc(IntPtr pDb)
        {
            if (null != mIFCDocDBDic && mIFCDocDBDic.ContainsKey(pDb))
            {
                return mIFCDocDBDic[pDb];
            }

            return null;
        }
    }
}

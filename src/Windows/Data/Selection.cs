/*
 * Tracks the current pick-first selection for the property data layer. UpdateSelect is the refresh
 * point: it reads the document's implied selection ids, rebuilds the class-name maps, sets
 * HasSelection and raises a Reset change. Count, OnlyId, ContainsOnly, HasSubSelection and
 * GetObjectIds then answer from that snapshot. The name-to-id map and the type-name registry are
 * static and shared by all Selection instances, while the id array and the type map belong to each
 * instance. GetObjectIds with a transaction filters the snapshot further and can write the
 * filtered set back as the implied selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// 属性数据管理的选择集，存储有关选择操作的所有信息
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class Selection : DataItemCollection
    {
        #region fields

        private bool m_useSelectionContext;

        /// <summary>
        /// Backing field for HasSelection. The constructor writes it directly; every other write
        /// goes through the setter, so a PropertyChanged notification goes out on each real change.
        /// </summary>
        private bool m_hasSelection;

        private bool m_bIsGroup;

        /// <summary>
        /// [名称]:[类型] 
        /// </summary>
        private static Dictionary<string, string> mTypeNames = new Dictionary<string, string>();

        /// <summary>
        /// 实体类型集合
        /// </summary>
        private Dictionary<string, string> mTypeMap;

        /// <summary>
        /// 当前选择实体集的已选择对象的Id
        /// </summary>
        private ObjectId[] mSelectedObjIdSet;

        /// <summary>
        /// 当前实体集的对象名称和实体ID集合
        /// </summary>
        private static Dictionary<string, List<ObjectId>> mNameIdDic = new Dictionary<string, List<ObjectId>>();

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public Selection ()
        {
            m_hasSelection = false;
            m_bIsGroup = false;
            mTypeMap = new Dictionary<string, string>();
            // Starts as an empty array rather than null, so Count, OnlyId and GetObjectIds work
            // before UpdateSelect is first called.
            mSelectedObjIdSet = new ObjectId[0];
        }
 
        #region methods

        /// <summary>
        /// 返回选择集包含的实体是否仅包含给定类型，值为true时包含，值为false时不包含
        /// AcRxClass是所有类的一个基类。所有对象都直接或间接从AcRxClass拥有。AcRxClass类实现了基本的对象模型
        /// </summary>
        public unsafe bool ContainsOnly(ZcRxClass* pDesc)
        {
            // Checks each selected id's runtime class against pDesc. An empty selection returns
            // true, and an id whose class pointer is null is skipped rather than counted as a
            // mismatch.
            ObjectId[] idArray = GetObjectIds();
            if (idArray != null)
            {
                for (int i = 0; i < idArray.Length; ++i)
                {
                    ZcRxClass* currentAcRxClass = (ZcRxClass*)idArray[i].ObjectClass.UnmanagedObject.ToPointer();
                    // isKindOf accepts derived classes, so a selection made up of subclasses of
                    // pDesc still counts as containing only that type.
                    if (currentAcRxClass != null && !currentAcRxClass->isKindOf(pDesc))
                        return false;
                }
            }
            return true;
        }
 
        /// <summary>
        /// 获取选择集包含的实体是否仅为参数指定的类型
        /// </summary>
        /// <returns>布尔值</returns>
        public bool ContainsOnly(string types)
        {
            // Returns true only when the selection has exactly one distinct class. For example,
            // "Line" becomes "AcDbLine" and matches the key UpdateSelect stores for a line entity,
            // while a mixed line-and-circle selection has two keys and gives false.
            if (mTypeMap.Count == 1)
            {
                string acDbType = types;
                if (!types.Contains("AcDb"))
                    acDbType = "AcDb" + types;
                return mTypeMap.ContainsKey(acDbType);
            }
            return false;
        }

        /// <summary>
        /// 返回选择集中的唯一的实体类ObjectId
        /// </summary>
        public ObjectId OnlyId
        {
            get
            {
                // Returns ObjectId.Null unless exactly one id is selected; two selected ids also
                // give Null.
                ObjectId[] ids = mSelectedObjIdSet;
                if (ids != null && ids.Length == 1)
                    return ids[0];
                return ObjectId.Null;
            }
        }

        /// <summary>
        /// 返回选定对象的Id集合
        /// </summary>
        public ObjectId[] GetObjectIds(EvnoTec.ZaldeLix.DatabaseServices.Transaction tr, NonEditableType type, bool bDlg)
        {
            EvnoTec.ZaldeLix.ApplicationServices.Document acDoc = RibbonUpdataEngine.CurDoc();
            // Returns an empty array when there is no current document or the snapshot is empty.
            if (null != acDoc && Count > 0)
            {
                ObjectId[] idArr = GetObjectIds();
                List<ObjectId> ids = new List<ObjectId>();
                List<ObjectId> returnIds = new List<ObjectId>();

                int insertCellCount = 0;
                int frozenCellCount = 0;

                // Without a transaction no object can be opened, so nothing is added, both counts
                // stay zero, and the result is empty.
                if (tr != null)
                {
                    for (int i = 0; i < idArr.Length; i++)
                    {
                        ObjectId id = idArr[i];

                        // First pass, Locked flag. An MInsertBlock carrying XData for the shown
                        // application name is left out and counted in insertCellCount; every other
                        // id passes on.
                        if ((type & NonEditableType.Locked) != 0)
                        {
                            MInsertBlock tb = tr.GetObject(id, OpenMode.ForRead) as MInsertBlock;
                            if (null != tb)
                            {
                                ResultBuffer resbuf = tb.GetXDataForApplication("abc");
                                if (null != resbuf)
                                {
                                    ++insertCellCount;
                                    continue;
                                }
                                else
                                    ids.Add(id);
                            }
                            else
                                ids.Add(id);
                        }
                        else
                            ids.Add(id);
                    }
				
					// Second pass, Frozen flag. Opening each id ForWrite is the test: ids that
					// open are kept, and OnLockedLayer failures are counted in frozenCellCount.
					// Other runtime errors go to NetExceptionProcess, and that id is dropped.
					foreach(var id in ids)
                    {
                        if ((type & NonEditableType.Frozen) != 0)
                        {
                            try
                            {
                                Entity ent = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                                if (null != ent)
                                    returnIds.Add(id);
                            }
                            catch (EvnoTec.ZaldeLix.Runtime.Exception ex)
                            {
                                if (ex.ErrorStatus == ErrorStatus.OnLockedLayer)
                                    ++frozenCellCount;
                                else
                                    RibbonUpdataEngine.NetExceptionProcess(ex);
                            }
                        }
                        else
                            returnIds.Add(id);
                    }
                }

                ObjectId[] retIdArr = returnIds.ToArray();
                // The implied selection is replaced only when something was excluded, and bDlg
                // adds a message box showing both counts. For example, with Locked|Frozen, five
                // ids, one tagged insert and one on a locked layer give back three ids with counts
                // of 1 and 1.
                if (insertCellCount > 0 || frozenCellCount > 0)
                {
                    acDoc.Editor.SetImpliedSelection(retIdArr);
                    if (bDlg)
                        PropertyInfoBase.ExcludeObjectMessageBox(insertCellCount, frozenCellCount);
                }

                return retIdArr;
            }
            return new ObjectId[0];
        }
 
        /// <summary>
        /// 返回选定对象的Id集合
        /// </summary>
        public ObjectId[] GetObjectIds()
        {
            // Returns the stored array itself rather than a copy, so element changes made by a
            // caller affect the snapshot.
            return mSelectedObjIdSet;
        }

        /// <summary>
        /// 返回当前实体集的对象名称和实体ID集合
        /// </summary>
        public Dictionary<string, List<ObjectId>> GetNameIdDic()
        {
            // The dictionary is static and is cleared and refilled by UpdateSelect on any
            // instance, so it reflects the most recent update from any Selection.
            return mNameIdDic;
        }

        /// <summary>
        /// 判断选择集是否为单个含有子选择的表格
        /// </summary>
        public unsafe bool HasSubSelection()
        {
            // True only for a single selected Table whose own HasSubSelection is set. The Table is
            // opened for read in a short transaction on the active document.
            ObjectId[] idArr = GetObjectIds();
            if (idArr.Length == 1 && ContainsOnly((ZcRxClass*)RXObject.GetClass(typeof(EvnoTec.ZaldeLix.DatabaseServices.Table)).UnmanagedObject.ToPointer()))
            {
                ObjectId id = idArr[0];
                if (!id.IsNull && id.IsValid)
                {
                    Document doc = EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                    if (null == doc)
                        return false;
                    Transaction trans = null;
                    try
                    {
                        trans = doc.TransactionManager.StartTransaction();
                        // If Utils.IsObjectsNotInLongTrans returns false, the table is not opened
                        // and the method returns false.
                        if (EvnoTec.ZaldeLix.Internal.Utils.IsObjectsNotInLongTrans(id))
                        {
                            Table table = trans.GetObject(id, OpenMode.ForRead) as Table;
                            if (null != table && table.HasSubSelection)
                            {
                                return ContainsOnly((ZcRxClass*)RXObject.GetClass(typeof(EvnoTec.ZaldeLix.DatabaseServices.Table)).UnmanagedObject.ToPointer());
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception raised while reading the table is reported and answered
                        // with false; the finally block still disposes the transaction.
                        RibbonUpdataEngine.NetExceptionProcess(ex);
                        return false;
                    }
                    finally { if (null != trans) trans.Dispose(); }
                }
                return false;
            }
            return false;
        }
         
        /// <summary>
        /// Reads the document's implied selection (the objects picked before a command) into the
        /// ids, the type map and the name-to-id map, and tells the bindings it changed.
        /// </summary>
        public unsafe void UpdateSelect(Document doc, bool bForce)
        {
            // A null document gives an empty snapshot, which clears both maps and sets
            // HasSelection to false.
            ObjectId[] ids = doc == null ? new ObjectId[0] : Module1.zcedSSGetFirstIds(doc.GetImpObj());
            mSelectedObjIdSet = ids;
            // Both maps are cleared before refilling so no entries survive from the previous
            // selection. mNameIdDic is static, so this also clears it for every other instance.
            mTypeMap.Clear();
            mNameIdDic.Clear();
            foreach (ObjectId id in ids)
            {
                string name = id.ObjectClass.Name;
                // Keyed as ContainsOnly(string) asks: the class name with the "AcDb" prefix.
                mTypeMap[name.Contains("AcDb") ? name : "AcDb" + name] = name;
                // Groups ids by raw class name; for example, two lines and a circle give two keys
                // with lists of 2 and 1 ids.
                List<ObjectId> list;
                if (!mNameIdDic.TryGetValue(name, out list))
                    mNameIdDic[name] = list = new List<ObjectId>();
                list.Add(id);
            }
            // Set before the Reset event is raised, so listeners reacting to that event already
            // see the new HasSelection value.
            HasSelection = ids.Length > 0;
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Looks up the static registry shared by all instances. Null or empty names are reported
        /// absent before they reach TryGetValue, which throws on a null key.
        /// </summary>
        internal static bool HasTypeName(string type)
        {
            string rxClass = null;
            if (string.IsNullOrEmpty(type))
                return false;
            if (mTypeNames.TryGetValue(type, out rxClass))
                return true;
            else
                return false;
        }

        /// <summary>
        /// The first registration wins: a later call with the same type keeps the earlier
        /// rxClassName, and null or empty types are ignored.
        /// </summary>
        internal static void AddTypeName(string type, string rxClassName)
        {
            string rxClass = null;
            if (string.IsNullOrEmpty(type))
                return;
            if (!mTypeNames.TryGetValue(type, out rxClass))
            {
                mTypeNames[type] = rxClassName;
            }
        }
 
        #endregion

        #region Enums and Structures
        /// <summary>
        /// 选择集中过滤掉不可编辑的类型
        /// </summary>
        public enum NonEditableType : int
        {
            /// <summary>
            /// Flag values combined with bitwise OR; All is 7, that is Locked | Frozen | Off.
            /// GetObjectIds tests the Locked and Frozen bits.
            /// </summary>
            Locked = 1,
            Frozen = 2,
            Off = 4,
            All = 7
        }


        #endregion

        #region Properties

        /// <summary>
        /// 获取是否有对象被选中
        /// </summary>
        public bool HasSelection
        {
            get
            {
                return m_hasSelection;
            }
            set
            {
                // The equality guard stops repeated writes of the same value from raising
                // PropertyChanged.
                if (value != m_hasSelection)
                {
                    m_hasSelection = value;
                    OnPropertyChanged("HasSelection");
                }
            }
        }

        /// <summary>
        /// 选择集对象是否为组
        /// </summary>
        public bool IsGroup
        {
            get
            {
                return m_bIsGroup;
            }
        }

        /// <summary>
        /// 选择的实体集中实体的个数
        /// </summary>
        public override int Count
        {
            get
            {
                // Counts the ids in the last snapshot; GetObjectIds with a transaction checks
                // Count > 0 before doing any work.
                return mSelectedObjIdSet.Length;
            }
        }

        #endregion

    }
}

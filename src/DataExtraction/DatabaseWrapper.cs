using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Colors;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// Class to wrap the DWG database ZRX object, handles 
    /// opening and loading an in memory database for processing. 
    /// </summary>
    /// <remarks>
    /// This class is not thread safe. Calls to it from DataExtraction API 
    /// classes are responsible for synchronizing access from multiple threads
    /// </remarks>
    public partial class DatabaseWrapper: IDisposable
    {
        #region Fields
        protected bool                      m_bNeedtodispose;
        protected ErrorStatus               m_errorStatus;

        //cached data
        protected ExtractFlags              m_extractFlags;
        protected ObjectId                  m_modelSpaceId;
        protected ObjectId                  m_geoID;
        protected Database                  m_db;
        protected Dictionary<Type, ObjectIdCollection> m_entityTypeIndex;
        protected ReadOnlyTransaction       m_trans;

        #endregion
        #region Constructors and Disposers

        /// <summary>
        /// Create wrapper object for database file. Constructing object loads an instance of 
        /// the database file into a ZRX database object. The in memory instance is seperate from 
        /// configured database object in ZwEngine.
        /// </summary>
        /// <param name="filetoread">Path of the DWG file to open</param>
        public DatabaseWrapper(string filetoread)
        {
            try
            {
                m_errorStatus = ErrorStatus.OK;

                //check to see if database has been opened, if so use it
                Database db = GetInMemoryDatabase(filetoread);
                // A drawing already open in memory is reused and never disposed by this wrapper.
                if( null != db)
                {
                    Attach(db, false);
                    return;
                }

                //if not loaded ZwEngine, create new db to read in from DWG

                //try opening in Read mode first
                if (!tryReadDwgFile(filetoread, FileShare.Read))
                {
                    //try opening in Read/Write mode if failed previously
                    if (tryReadDwgFile(filetoread, FileShare.ReadWrite))
                        m_errorStatus = ErrorStatus.OK;
                }
            }
            catch (System.Exception cex)
            {
                Clear();
                // Clear runs before rethrow so a partly read database is released; throw cex
                // resets the stack trace to this point.
                throw cex;
            }
        }

        /// <summary>
        /// Constructor should only be used for database that has already been loaded.
        /// </summary>
        /// <param name="db"></param>
        public DatabaseWrapper(Database db)
        {
            Attach(db, false);
        }

        public DatabaseWrapper()
        {
            Attach(DatabaseServices.HostApplicationServices.WorkingDatabase, false);
        }

        private void ReleaseAll()
        {
            Clear();
        }

        /// <summary>
        /// Attach the ZRX db object to wrapper object. 
        /// </summary>
        /// <param name="db">ZRX object</param>
        /// <param name="autodispose">automatically dispose object</param>
        public void Attach(Database db, bool autodispose)
        {
            Clear();
            m_bNeedtodispose = autodispose;
            m_db = db;
            if (null != db)
            {
                m_trans = new ReadOnlyTransaction(db);
                m_modelSpaceId = SymbolUtilityServices.GetBlockModelSpaceId(db);
            }
        }

        /// <summary>
        /// Cleanup object releases all drawing file and ZwEngine connections.
        /// </summary>
        public void Clear()
        {
            // The using block disposes the transaction held at entry even though the field is
            // cleared inside it.
            using (ReadOnlyTransaction t = m_trans)
            {
                if( null != t) 
                    m_trans = null;
            }

            // Only a database attached with autodispose true is disposed here; an attached working
            // or in-memory database is left to its owner.
            if (m_bNeedtodispose)
            {
                m_bNeedtodispose = false;
                if (null != m_db)
                {
                    m_db.Dispose();
                    m_db = null;
                }

            }

            m_entityTypeIndex = null;

            m_modelSpaceId = ObjectId.Null;
            m_geoID = ObjectId.Null;
        }

        /// <summary>
        /// Detach an existing db from wrapper class. Useful when the ZIMD application relinquishes control of object and does not want to cleanup up.
        /// </summary>
        public void Detach()
        {
            m_bNeedtodispose = false;
            m_db = null;
        }

        /// <summary>
        /// Releases the drawing file and transaction held by the wrapper.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Clear();
        }

        #endregion
        #region Properties
        public ReadOnlyTransaction ReadOnlyTransaction
        {
            get { return m_trans;  }
        }

        public ObjectId ModelSpaceId
        {
            get { return m_modelSpaceId; }
        }

        public ObjectId GeoObjectId
        {
            get { return m_geoID; }
        }

        public ErrorStatus ErrorStatus
        {
            get { return m_errorStatus; }
        }

        public Database db
        {
            get { return m_db; }
        }


        #endregion
        #region Methods

        ///<summary>
        ///Given a block table record name, this method returns the block references in the drawing containing this.
        ///</summary>
        ///<remarks>
        ///<para>
        ///Note that this method takes into account dynamic blocks.
        ///</para>
        ///</remarks>
        ///<param name="blockName">Name of the block or dynamic block for which block references are requested</param>
        ///<returns>List of ObjectIds of the block references in the drawing</returns>
        public ObjectIdCollection FindBlockReferences(string blockName)
        {
            ReadOnlyTransaction trans = m_trans;
            if (null == trans)
                return null;

            if (m_db == null)
                return null;

            BlockTable bt = (BlockTable)trans.GetObject(m_db.BlockTableId);
            ObjectId btr = ObjectId.Null;

            // An unknown block name yields an empty collection, while a missing transaction or
            // database yields null; callers must handle both.
            if (false == DxUtil.TryGetAt(out btr, bt, blockName))
                return new ObjectIdCollection();

            var blk = (BlockTableRecord)trans.GetObject(btr);
            if (blk == null)
                return new ObjectIdCollection();

            var blkRefIds = blk.GetBlockReferenceIds(true, true);
            if (blkRefIds == null)
                return null;

            //find blocktableref whose anonymous btr's dynamic btr =  blk.  blk should be different than blk AND be the same as btr
            if (blk.IsDynamicBlock)
            {
                //find the anon dynamic btr corresponding to the dynblock ref                
                Handle dynblkHid = blk.ObjectId.Handle;
                foreach (ObjectId anonBttr in bt)
                {
                    BlockTableRecord anonBtr = trans.GetObject(anonBttr) as BlockTableRecord;
                    if (anonBtr == null)
                        continue;

                    if (DxUtil.GetDynamicBlockHandleFromAnonymousBlock(anonBtr) == dynblkHid)
                    {
                        foreach (ObjectId bl in anonBtr.GetBlockReferenceIds(true, true))
                        {
                            blkRefIds.Add(bl);
                        }
                    }
                }
            }
            
            return blkRefIds;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// The database of the open document whose drawing is the file; null when no open
        /// document has it.
        /// </summary>
        internal static Database GetInMemoryDatabase(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                return null;
            string fullName;
            try
            {
                fullName = Path.GetFullPath(filename);
            }
            catch (System.Exception)
            {
                return null;
            }
            foreach (EvnoTec.ZaldeLix.ApplicationServices.Document doc in EvnoTec.ZaldeLix.ApplicationServices.Core.Application.DocumentManager)
            {
                Database db = doc.Database;
                if (null == db || string.IsNullOrEmpty(db.Filename))
                    continue;
                if (0 == string.Compare(Path.GetFullPath(db.Filename), fullName, StringComparison.OrdinalIgnoreCase))
                    return db;
            }
            return null;
        }

        /// <summary>
        /// Reads the drawing file into a new database that the wrapper owns; on failure keeps the
        /// error status and gives false.
        /// </summary>
        private bool tryReadDwgFile(string filetoread, FileShare shareMode)
        {
            Database db = new Database(false, true);
            try
            {
                db.ReadDwgFile(filetoread, shareMode, true, "");
            }
            catch (Runtime.Exception e)
            {
                db.Dispose();
                m_errorStatus = e.ErrorStatus;
                return false;
            }
            Attach(db, true);
            m_errorStatus = ErrorStatus.OK;
            return true;
        }

        /// <summary>
        /// The ids of the drawing's entities of the type (with subclasses, of its subclasses too),
        /// as the type index for the last flags has them.
        /// </summary>
        internal ObjectIdCollection FindEntities(Type type, bool includeSubclasses)
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            Dictionary<Type, ObjectIdCollection> index = GetEntityTypeIndex(m_extractFlags);
            if (null == index || null == type)
                return ids;
            foreach (KeyValuePair<Type, ObjectIdCollection> kvp in index)
            {
                if (kvp.Key == type || (includeSubclasses && kvp.Key.IsSubclassOf(type)))
                {
                    foreach (ObjectId id in kvp.Value)
                    {
                        if (!ids.Contains(id))
                            ids.Add(id);
                    }
                }
            }
            return ids;
        }

        private void BuildEntityTypeIndex()
        {
            if (null == m_db)
                throw new System.NullReferenceException("drawing db not initialized");

            if (null == m_entityTypeIndex)
            {
                m_entityTypeIndex = new Dictionary<Type, ObjectIdCollection>(SystemObjects.ClassDictionary.Count);
            }
        }

        private void DiscoverTypeInBlockTableRecord(ReadOnlyTransaction trans, BlockTableRecord btr, ExtractFlags flags, Stack<string> btrStack)
        {
            if (null == trans || null == btr)
                return;

            if (null == btrStack)
                btrStack = new Stack<string>();

            Type curType = null;// dummy value
            BlockTableRecord subbtr;
            ObjectIdCollection objIDColl = null;

            ObjectIdCollection pObjIdColl = null;
            foreach (ObjectId objid in btr)
            {
                if (objid.IsErased || objid.IsEffectivelyErased)
                    continue;

                var ent = trans.GetObject(objid) as Entity;
                if (null == ent)
                    continue;

                var t = ent.GetType();
                var blkRef = ent as BlockReference;
                // Other entities of the definition are binned under their own type; a block
                // reference is first walked into, and binned only when it is extracted itself.
                if (typeof(BlockReference) == t)
                {
                    if (DatabaseServices.AssocArray.IsAssociativeArray(objid) && null != DatabaseServices.AssocArray.GetAssociativeArray(objid))
                    {
                        objIDColl = DatabaseServices.AssocArray.GetAssociativeArray(objid).SourceEntities;
                        if (objIDColl != null && objIDColl.Count > 0)
                        {
                            var v = objIDColl[0];
                            var ent1 = trans.GetObject(v) as Entity;
                            if (ent1 == null)
                                continue;

                            var o = ent1.OwnerId;
                            var btr1 = trans.GetObject(o) as BlockTableRecord;
                            // The name stack holds the chain of definitions currently being walked, so
                            // a block that contains itself, directly or through nesting, ends the
                            // recursion instead of overflowing the stack.
                            if (btr1 != null && !btrStack.Contains(btr1.Name))
                            {
                                btrStack.Push(btr1.Name);
                                DiscoverTypeInBlockTableRecord(trans, btr1, flags, btrStack);
                                btrStack.Pop();
                            }
                            continue;
                        }

                    }

                    if (null == blkRef)
                        continue;

                    var dynBlkBtrId = blkRef.DynamicBlockTableRecord;
                    subbtr = trans.GetObject(dynBlkBtrId) as BlockTableRecord;
                    if (null == subbtr)
                        continue;

                    // A definition can be walked twice for one reference: once when its sub-entities
                    // are wanted and again when the reference itself is not extracted. Both walks add
                    // to the same index, so the same ids can appear twice in a collection.
                    if (IsDesirableBlockTableRecordToExtractSubEntities(subbtr, flags))
                    {
                        if (btrStack.Contains(subbtr.Name))
                            continue;
                        btrStack.Push(subbtr.Name);

                        DiscoverTypeInBlockTableRecord(trans, subbtr, flags, btrStack);

                        btrStack.Pop();
                    }

                    //get nested btrs
                    if (!IsDesirableBlockRef(blkRef, flags))
                    {
                        if (btrStack.Contains(subbtr.Name))
                            continue;
                        btrStack.Push(subbtr.Name);

                        DiscoverTypeInBlockTableRecord(trans, subbtr, flags, btrStack);

                        btrStack.Pop();
                    }
                }

                if (typeof(BlockReference) != t || IsDesirableBlockRef(blkRef, flags))
                {
                    //shortcut speed multiple consecutive objects of same type.  Be wary of mixed dxf types
                    if(t == curType)
                    {
                        pObjIdColl.Add(objid);
                    }
                    else
                    {
                        objIDColl = null;
                        if(!m_entityTypeIndex.TryGetValue(t, out objIDColl))
                        {
                            objIDColl = new ObjectIdCollection();
                            m_entityTypeIndex[t] = objIDColl;
                        }
                        objIDColl.Add(objid);
                        curType = t;
                        pObjIdColl = objIDColl;
                    }
                }
            }
        }

        private bool IsDesirableBlockRef(BlockReference blockRef, ExtractFlags flags)
        {
            if (null == blockRef)
                return false;

            ReadOnlyTransaction trans = m_trans;
            if(null == trans)
                return false;

            var blkbtr = trans.GetObject(blockRef.BlockTableRecord) as BlockTableRecord;
            if (null == blkbtr)
                return false;

            bool bExtractLayoutComps = (flags & ExtractFlags.ExtractLayoutComponentsOnly) != 0;
            bool bIsModelSpaceOnly = (flags & ExtractFlags.ModelSpaceOnly) != 0;

            // With ModelSpaceOnly, only references that a layout holds pass.
            var ownerbtr = trans.GetObject(blockRef.OwnerId) as BlockTableRecord;
            if(bIsModelSpaceOnly && (null == ownerbtr || !ownerbtr.IsLayout))
                return false;

            if (!bExtractLayoutComps && blkbtr.IsFromExternalReference)
                return false;

            if( !((flags & ExtractFlags.XrefDependent) != 0) )
            {
                if (blkbtr.IsDependent)
                    return false;
            }

            return true;
        }

        #endregion
        #region Internal Methods
        /// <summary>
        /// Collect the references of anonymous table blocks that are data extraction tables
        /// </summary>
        /// <param name="getAll">false to stop after the first table found</param>
        /// <returns></returns>
        internal ObjectIdCollection GetDxTableIds(bool getAll)
        {
            ObjectIdCollection oIdColl = new ObjectIdCollection();

            if (null == m_trans)
                return oIdColl;

            BlockTable bt = m_trans.GetObject(m_db.BlockTableId) as BlockTable;
            if (null == bt)
                return null;

            foreach (ObjectId btrOId in bt)
            {
                var anonBtr = m_trans.GetObject(btrOId) as BlockTableRecord;
                // Data extraction tables live in anonymous "*T" blocks; ones from external
                // references are skipped. The name test ignores case.
                if(!anonBtr.Name.StartsWith("*T", StringComparison.InvariantCultureIgnoreCase) || anonBtr.IsDependent)
                    continue;

                foreach (ObjectId aOId in anonBtr.GetBlockReferenceIds(true, true))
                {
                    if (DxTableWrapper2.IsDxTable(aOId))
                    {
                        oIdColl.Add(aOId);

                        // With getAll false the first match is enough to tell that the drawing has
                        // an extraction table.
                        if (!getAll)
                            return oIdColl;
                    }
                }
            }
            return oIdColl;
        }

        /// <summary>
        /// Given a selected objects id colleciton return a binned list grouped by type
        /// </summary>
        /// <param name="selectedObjects"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        internal Dictionary<Type, ObjectIdCollection> GetEntityTypeIndex(List<Handle> selectedObjects, DataExtraction.ExtractFlags flags)
        {
            if (null == selectedObjects)
                throw new System.NullReferenceException("Selected objects are empty");

            // The index is rebuilt only when the flags differ from the last run or no index
            // exists; a call with the same flags but a different selection returns the earlier
            // result.
            if ((flags != m_extractFlags) || (null == m_entityTypeIndex))
            {
                if (null != SystemObjects.ClassDictionary)
                    m_entityTypeIndex = new Dictionary<Type, ObjectIdCollection>(SystemObjects.ClassDictionary.Count);
               
                ReadOnlyTransaction trans = m_trans;
                    if (null == trans)
                        return null;

                    Type curType = null;// dummy value
                    BlockReference blkRef;
                    ObjectIdCollection objIDColl2 = null;
                    // The recursive walk and the index share one selection pass; a block reference
                    // that IsDesirableBlockRef rejects is skipped here, while an accepted one falls
                    // through and is binned under its own type, as the walk bins nested ones.
                    BlockTableRecord subbtr;
                ObjectIdCollection objIDColl1 = null;

                ObjectId oid;
                foreach (Handle h in selectedObjects)
                {

                    if (null == m_db)
                        continue;

                     // With createIfNotFound false and a zero handle tag, a handle missing from
                     // this drawing yields a null id, which the erased checks below do not filter.
                     oid = m_db.GetObjectId(false, h, 0);

                    if (oid.IsErased || oid.IsEffectivelyErased)
                        continue;

                    //ignore geo data location
                    if(oid.Equals(m_geoID))
                    {
                        var l = trans.GetObject(oid) as GeoLocationData;

                        if (l != null)
                        {
                            Type type = l.GetType();
                        }

                        continue;
                    }

                    var ent = trans.GetObject(oid) as Entity;
                    var t = ent.GetType();

                    //dive into dynamic blocks, but only ONE level
                    if (typeof(BlockReference) == t)
                    {
                        if (DatabaseServices.AssocArray.IsAssociativeArray(oid) )
                        {
                            objIDColl2 = DatabaseServices.AssocArray.GetAssociativeArray(oid).SourceEntities;
                            if (objIDColl2 != null && objIDColl2.Count > 0)
                            {

                                var v = objIDColl2[0];
                                var ent1 = trans.GetObject(v) as Entity;

                                if (ent1 == null)
                                    continue;

                                var o = ent1.OwnerId;
                                var btr1 = trans.GetObject(o) as BlockTableRecord;
                                DiscoverTypeInBlockTableRecord(trans, btr1, flags, null);
                                continue;
                            }

                        }

                        blkRef = ent as BlockReference;
                        if (null == blkRef)
                            continue;

                        var dynBlkBtrId = blkRef.DynamicBlockTableRecord;
                        subbtr = trans.GetObject(dynBlkBtrId) as BlockTableRecord;
                        if (IsDesirableBlockTableRecordToExtractSubEntities(subbtr, flags))
                        {
                            DiscoverTypeInBlockTableRecord(trans, subbtr, flags, null);
                        }

                        if (!IsDesirableBlockRef(blkRef, flags))
                            continue;
                    }

                    //shortcut speed multiple consecutive objects of same type.  Be wary of mixed dxf types
                    if (t == curType)
                    {
                        objIDColl1.Add(oid);
                    }
                    else
                    {
                        objIDColl2 = null;
                        if (!m_entityTypeIndex.TryGetValue(t, out objIDColl2))
                        {
                            objIDColl2 = new ObjectIdCollection();
                            m_entityTypeIndex[t] = objIDColl2;
                        }

                        if (objIDColl2 != null)
                            objIDColl2.Add(oid);

                        curType = t;
                        objIDColl1 = objIDColl2;
                    }


                }
                // The flags are stored only after a full pass, so a run that returned early (no
                // transaction) is recomputed next time.
                m_extractFlags = flags;
            }
            return m_entityTypeIndex;
        }


        /// <summary>
        /// Discover all unique class types in the drawing
        /// </summary>
        /// <param name="flags"></param>
        /// <returns></returns>
        internal Dictionary<Type, ObjectIdCollection> GetEntityTypeIndex(ExtractFlags flags)
        {
            if (null == m_db)
                throw new System.NullReferenceException("drawing db not initialized");

            // An index cached under equal flags is returned as is; a new selection is never
            // gathered in that case.
            if (flags == m_extractFlags)
            {
                //if we've already calculated the discover flag, just return the info
                Dictionary<Type, ObjectIdCollection> cachedIndex = m_entityTypeIndex;
                if (null != cachedIndex)
                {
                    return cachedIndex;
                }
            }

            List<Handle> selectedObjects = new List<Handle>();
            ReadOnlyTransaction trans = m_trans;
            if (null == trans)
                return null;
            ObjectId goid = ObjectId.Null;
            // Reading GeoDataObject can throw when the drawing has no geo data; that case is
            // treated as no geo object.
            try
            {
                goid = m_db.GeoDataObject;
            }
            catch (System.Exception ex)
            {
                String s = ex.Message;
                goid = ObjectId.Null;
            }

            BlockTable bt = trans.GetObject(m_db.BlockTableId) as BlockTable;
            if (null == bt)
                return null;

            if (goid != ObjectId.Null)
            {
                GeoLocationData dbWrapGeoData = (GeoLocationData)trans.GetObject(goid);
                if (dbWrapGeoData != null)
                {
                    Handle hnd = goid.Handle;
                    if (!selectedObjects.Contains(hnd))
                    {
                        m_geoID = goid;
                        Handle hmd = goid.Handle;
                        selectedObjects.Add(hmd);
                    }
                }
            }
            // Block-only mode gathers references instead of layout contents: named blocks and "*U"
            // anonymous blocks, which hold dynamic block variants, are kept, while other anonymous
            // blocks are skipped.
            if((flags & ExtractFlags.ExtractBlockOnly) != 0)
            {
                foreach(ObjectId bId in bt)
                {
                    BlockTableRecord btr = trans.GetObject(bId) as BlockTableRecord;

                    if(null == btr || btr.Name == null)
                        continue;

                    // Don't break dyn blocks
                        if ((btr.IsAnonymous && btr.Name.StartsWith("*U")) || !btr.IsAnonymous)
                    {
                        // Attempt to create selectedObjects from block references
                        if (!btr.IsLayout && btr.IsDependent)
                            continue;

                        foreach (ObjectId oid in btr.GetBlockReferenceIds(true, true))
                        {
                            // References reached through an attached external drawing belong to
                            // another database and are left out.
                            if (oid.OriginalDatabase != m_db)
                                continue;

                            var blkRef = trans.GetObject(oid) as BlockReference;                        

                            if(null == blkRef)
                                    continue;

                            if (blkRef.OwnerId.IsErased || blkRef.OwnerId.IsEffectivelyErased)
                                continue;

                            ObjectId ownerId = blkRef.OwnerId;
                            DBObject objOwner = trans.GetObject(ownerId);

                            if (null == objOwner)
                                continue;
                            BlockTableRecord br = objOwner as BlockTableRecord;

                            // References owned by a "*T" block sit inside a table and are not
                            // counted as drawing content.
                            if ((null == br) || (br.Name.StartsWith("*T")))
                                continue;

                            Handle hnd = oid.Handle;
                            if (selectedObjects.Contains(hnd))
                                continue;
                            Handle h = oid.Handle;
                            selectedObjects.Add(h);
                        }
                    }
                }
                return GetEntityTypeIndex(selectedObjects, flags);
            }

            foreach (ObjectId objid in bt)
            {
                BlockTableRecord btr = trans.GetObject(objid) as BlockTableRecord;
                if( null == btr)
                    continue;

                if (!btr.IsLayout)
                    continue;

                // Without ModelSpaceOnly every layout, paper space included, contributes its
                // entities; with it only the model space record does.
                if (btr.Name == SymbolUtilityServices.BlockModelSpaceName || (flags & ExtractFlags.ModelSpaceOnly) == 0)
                {
                    foreach(ObjectId objid2 in btr)
                    {
                        Handle hnd = objid2.Handle;
                        selectedObjects.Add(hnd);
                    }
                }
            }

            return GetEntityTypeIndex(selectedObjects, flags);
        }

        #endregion

        # region private methods
        internal static bool IsDesirableBlockTableRecordToExtractSubEntities(BlockTableRecord btr, ExtractFlags flags)
        {
            if (null != btr && !btr.IsAnonymous)
            {
                if (btr.IsLayout)
                {
                    if((flags & ExtractFlags.ModelSpaceOnly) != 0)
                    {
                        if(btr.Name != SymbolUtilityServices.BlockModelSpaceName)
                            return false;
                    }

                    return true;
                }
                
                bool bExtractChild = (flags & ExtractFlags.ChildEntityOnly) != 0;

                if((flags & ExtractFlags.XrefDependent) == 0)
                {
                    if (btr.IsDependent || btr.IsFromExternalReference)
                        return false;
                }

                // btr.IsLayout is false at this point, so without ChildEntityOnly this always
                // returns false.
                if (!bExtractChild)
                    return btr.IsLayout;
                
                return true;
            }

            return false;
        }

        # endregion

    }
}

/*
 * Reads drawings and turns the property values of their objects into rows of one DataTable, in two
 * phases that share the descriptor dictionaries. Discovery opens each drawing of the settings'
 * list, or one open database, and indexes its entities by runtime type. It fills
 * m_allTypeDescriptors with a descriptor per type and per named block definition, then adds
 * not-in-use descriptors for unplaced blocks, every loaded Entity type and previously selected
 * types. Extraction keys the selected descriptors into m_typeMap, builds the columns, and for each
 * file opens it as m_dbw, sets the units factor and walks top-level objects, associative arrays
 * and nested block definitions with their accumulated transforms, adding one row per extracted
 * entry. The open database lives only between SetCurrentDb and ClearCurrentDb, which the callers
 * run in finally blocks; progress and cancelling go through OnProgress, and unreadable files are
 * gathered and reported once through OnError.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;
using Exception = System.Exception;
using DataTable = System.Data.DataTable;
using DataColumn = System.Data.DataColumn;
using DataRow = System.Data.DataRow;


namespace EvnoTec.ZaldeLix.DataExtraction
{

    [Serializable]
    public partial class DxDrawingDataExtractor : IDxDrawingDataExtractor, ISerializable
    {
        /// <summary>
        /// Holds no state of its own; its nested ColumnNames carries the names of the columns of
        /// the extracted table.
        /// </summary>
        public class Schema
        {
            public Schema()
            {
            }

            /// <summary>
            /// The names are instance fields, so reading one needs a ColumnNames instance.
            /// ExtractDataFromOneFile and CreateExtractedDataTable write the handle column under
            /// the literal "AcDxHandleData" rather than through Handle, so Handle and those
            /// literals must stay equal for the names to agree.
            /// </summary>
            public class ColumnNames
            {
                public string CountName = "AcDxCount";
                public string ObjectTypeName = "AcDxObjectTypeName";
                public string ObjectTypeGlobalName = "AcDxObjectTypeGlobalName";
                public string EntityHyperlink = "AcDxEntityHyperlink";
                public string Handle = "AcDxHandleData";
                public string DwgName = "AcDxDwgSummaryDwgName";
                public string DwgLocation = "AcDxDwgSummaryDwgLocation";
                public string DwgSize = "AcDxDwgSummaryDwgSize";
                public string DwgCreated = "AcDxDwgSummaryDwgCreated";
                public string DwgModified = "AcDxDwgSummaryDwgModified";
                public string DwgAccessed = "AcDxDwgSummaryDwgAccessed";
                public string DwgTitle = "AcDxDwgSummaryDwgTitle";
                public string DwgSubject = "AcDxDwgSummaryDwgSubject";
                public string DwgAuthor = "AcDxDwgSummaryDwgAuthor";
                public string DwgKeywords = "AcDxDwgSummaryDwgKeywords";
                public string DwgComments = "AcDxDwgSummaryDwgComments";
                public string DwgHyperlinkBase = "AcDxDwgSummaryDwgHyperLinkBase";
                public string DwgLastSavedBy = "AcDxDwgSummaryDwgLastSavedBy";
                public string DwgRevisionNumber = "AcDxDwgSummaryDwgRevisionNumber";
                public string DwgTotalEditingTime = "AcDxDwgSummaryDwgTotalEditingTime";

                public string GeometryPosition = "Position";
                public string GeometryScale = "ScaleFactors";
            };
        };

        /// <summary>
        /// Rebuilds an extractor from data written by GetObjectData: only the settings come back,
        /// under the same "settings" key. The progress arguments are made fresh, while
        /// m_extractionsettings stays null, so UpdateSelectedTypesForBlkTemplate returns early
        /// until Parent is set; descriptors, data and handlers start empty.
        /// </summary>
        protected DxDrawingDataExtractor(SerializationInfo info, StreamingContext context)
        {
            m_progressEventArgs = new DxProgressEventArgs();
            m_settings = SerializationUtil.GetValue<IDxDrawingDataExtractorSettings>("settings", info);
            InitDescriptors();
        }

        /// <summary>
        /// Creates an extractor with default settings for the given extraction settings, which
        /// become Parent; UpdateSelectedTypesForBlkTemplate later adds block type names to that
        /// object's wizard settings.
        /// </summary>
        internal DxDrawingDataExtractor(IDxExtractionSettings es)
        {
            m_progressEventArgs = new DxProgressEventArgs();
            m_settings = new DxDrawingDataExtractorSettings();
            m_extractionsettings = es;

            InitDescriptors();
        }

        /// <summary>
        /// Runs the static Init of the name helper, the block property providers and the
        /// object-type, hyperlink and drawing-summary descriptors. Both constructors call it, so
        /// these initialisations run again on every construction and are done before any discovery
        /// or extraction on the new instance.
        /// </summary>
        internal static void InitDescriptors()
        {
            DxLocalizedNameHelper.Init();
            BlockAttributePropertyProvider.Init();
            DynamicBlockPropertyProvider.Init();
            MLeaderBlockAttributePropertyProvider.Init();
            ObjectTypeNamePropertyDescriptor.Init();
            ObjectTypeGlobalNamePropertyDescriptor.Init();
            EntityHyperlinkPropertyDescriptor.Init();
            DwgNamePropertyDescriptor.Init();
            DwgLocationPropertyDescriptor.Init();
            DwgSizePropertyDescriptor.Init();
            DwgCreatedPropertyDescriptor.Init();
            DwgModifiedPropertyDescriptor.Init();
            DwgAccessedPropertyDescriptor.Init();
            DwgTitlePropertyDescriptor.Init();
            DwgSubjectPropertyDescriptor.Init();
            DwgAuthorPropertyDescriptor.Init();
            DwgKeywordsPropertyDescriptor.Init();
            DwgCommentsPropertyDescriptor.Init();
            DwgHyperlinkBasePropertyDescriptor.Init();
            DwgLastSavedByPropertyDescriptor.Init();
            DwgRevisionNumberPropertyDescriptor.Init();
            DwgTotalEditingTimePropertyDescriptor.Init();
        }

        /// <summary>
        /// Extracts the rows of one drawing into a table with the same columns as m_extractedData,
        /// so ExtractData must have built the schema first. The file is opened as the current
        /// database, the units factor and the xref list are updated, then every id from
        /// GetEntitiesToExtractFrom becomes zero or more rows. Null comes back when there is no
        /// schema, the file cannot be opened, there is no working database, the ids are null or the
        /// user cancels; ExtractData tells a cancel apart from a read failure by CancelExport.
        /// </summary>
        protected DataTable ExtractDataFromOneFile(string filename, string rootdir)
        {
            DataTable resultTable = null;
            if(null==m_extractedData)
            {
                return null;
            }

            // Clone copies the columns but none of the rows, so this file's rows are collected
            // apart and merged by the caller with ImportRow.
            DataTable extractedData = m_extractedData.Clone();
            if( null == extractedData)
            {
                return null;
            }

            // Looked up once per file; without a subscriber the loop below skips all progress
            // counting.
            bool bReportProgress = HasProgressEventHandler();

            try
            {
                //open the database and build up the helper data
                if (SetCurrentDb(filename) != ErrorStatus.OK)
                {
                    // A drawing that cannot be opened gives null; the wrapper made for it is still
                    // disposed by the finally below.
                    return null;
                }
                if ( (null== CurrentDb)
                     || (null== CurrentDb.db))
                {
                    return null;
                }

                ReadOnlyTransaction readonlyTransaction = CurrentDb.ReadOnlyTransaction;
                // Called for its effect on DwgSummaryCache with this drawing before any property
                // is read; its return value is not used.
                DwgSummaryCache.GetInfo(CurrentDb.db);
                UnitsValue unit = CurrentDb.db.Insunits;
                if( (null== HostApplicationServices.WorkingDatabase) )
                {
                    return null;
                }
                // The factor is computed from this drawing's insertion units and those of the
                // working database. GetPropertyValue multiplies distances by it once, areas twice
                // and volumes three times, and the transform overload of ExtractPropertyValues
                // multiplies placed points by it.
                UnitsValue currUnit = HostApplicationServices.WorkingDatabase.Insunits; 

                m_unitsFactor = Internal.Utils.GetUnitsConversion(unit, currUnit);

                // Adds each external reference of this drawing to the settings' drawing list
                // before its entities are read; it throws when no database is open, which
                // ExtractData catches and records as a failed file.
                ExtractXrefFileName(CurrentDb.db, rootdir);
                //extract each entity
                ObjectIdCollection ids = GetEntitiesToExtractFrom(CurrentDb);
                // GetEntitiesToExtractFrom gives null only for a missing wrapper; an empty
                // collection gives an empty table, which still counts as a success.
                if( null== ids)
                {
                    return null;
                }

                // Objects are counted only when a handler exists; the 50th, 100th and each further
                // multiple of 50 calls NotifyProgress, and a cancel returns null at once, dropping
                // every row of this file.
                int progress = 0;
                foreach (ObjectId id in ids)
                {
                    if (bReportProgress)
                    {
                        progress++;
                        if (0 == (progress % 50))
                        {
                            if (!NotifyProgress())
                            {
                                return null;
                            }
                        }
                    }

                    // A fresh list per object. When ExtractDataFromOneObject returns false nothing
                    // from the list is added, so an object whose nested walk fails loses its own
                    // row as well.
                    List<ExtractedData> resultsFromOneObj = new List<ExtractedData>();
                    if (null != resultsFromOneObj
                        && ExtractDataFromOneObject(id, resultsFromOneObj))
                    {
                        foreach (ExtractedData tmp in resultsFromOneObj)
                        {
                            DataRow newRow = extractedData.NewRow();
                            if (null == newRow)
                            {
                                continue;
                            }

                            // Each key is a property GlobalName and goes into the column of that
                            // name built by CreateExtractedDataTable; columns that get no value
                            // stay DBNull.
                            foreach (KeyValuePair<string, object> aPair in tmp.NameValuePairs)
                            {
                                newRow[aPair.Key] = aPair.Value;
                            }
                            // The handle column holds the handles of the ids in IdPath, in list
                            // order, separated by single spaces: a path of ids whose handles print
                            // as 1A, 2B and 3C becomes "1A 2B 3C". The capacity of 20 characters
                            // per id is only a starting size.
                            StringBuilder sb = new StringBuilder(tmp.IdPath.Count * 20);
                            if (null == sb)
                            {
                                continue;
                            }

                            foreach (ObjectId curId in tmp.IdPath)
                            {
                                if (sb.Length > 0)
                                {
                                    sb.Append(" ");
                                }
                                Handle handle = curId.Handle;
                                sb.Append(handle.ToString());
                            }
                            newRow["AcDxHandleData"] = sb.ToString();
                            if (null != extractedData.Rows)
                            {
                                extractedData.Rows.Add(newRow);
                            }
                        }
                    }
                }
                return extractedData;
            }
            finally
            {
                // Runs on every exit, early returns and exceptions included, so the next file
                // never finds this drawing still open.
                ClearCurrentDb();
            }
        }

        /// <summary>
        /// Disposes the open database wrapper and drops the per-file block cache. SetCurrentDb and
        /// the Database overload of discovery call it before opening, and the discovery and
        /// extraction paths call it again in finally blocks, so with nothing open it only clears
        /// the cache.
        /// </summary>
        private void ClearCurrentDb()
        {
            if (null != m_dbw)
            {
                m_dbw.Dispose();
                m_dbw = null;
            }
            m_cachedBlockData = null;

        }

        /// <summary>
        /// Builds the empty result table: the handle column first, then one column per distinct
        /// property GlobalName over all selected types, captioned with a display name. When two
        /// types give the same GlobalName different types the column becomes string and stays
        /// string whatever later types say. Types that a column does not hold directly go through
        /// GetDataTableType and end up as string. Returns null when there are no settings.
        /// </summary>
        private DataTable CreateExtractedDataTable()
        {
            DataTable dt = new DataTable();
            if (null == dt)
            {
                return null;
            }

            Dictionary<string, Type> allPropertyNames = new Dictionary<string, Type>();
            Dictionary<string, string> globalName2DisplayName = new Dictionary<string, string>();
            Type keyPropertyType = null;
            if (null == Settings)
            {
                return null;
            }

            //add all nameof the properties
            foreach (IDxTypeDescriptor desc in Settings.SelectedTypesAndProperties)
            {
                foreach (KeyValuePair<string, IDxPropertyDescriptor> kvp in desc.PropertyMap)
                {
                    IDxPropertyDescriptor prop = kvp.Value;
                    if (null == prop)
                    {
                        continue;
                    }

                    Type propType = prop.PropertyType;
                    if (null == propType)
                    {
                        continue;
                    }

                    keyPropertyType = null;

                    // The first time a GlobalName is seen, its type and display name are kept as
                    // they are.
                    if (!allPropertyNames.TryGetValue(prop.GlobalName, out keyPropertyType))
                    {
                        allPropertyNames[prop.GlobalName] = propType;
                        globalName2DisplayName[prop.GlobalName] = prop.DisplayName;
                    }
                    else if (propType != keyPropertyType)
                    {
                        // Example: "Radius" as double from one type and later as int from another
                        // turns the column into string; a third type with double then differs from
                        // string as well, so the column stays string.
                        allPropertyNames[prop.GlobalName] = typeof(string);
                        globalName2DisplayName[prop.GlobalName] = prop.DisplayName;
                    }
                }
            }

            //Add column name for the handle data
            if (null != dt.Columns)
            {
                DataColumn colHandle;
                // The handle column comes first in every table; a property whose GlobalName
                // equalled its name would be rejected by DataColumnCollection.Add as a duplicate.
                colHandle = dt.Columns.Add("AcDxHandleData", GetDataTableType(typeof(string)));

                //now add all the columns
                foreach (KeyValuePair<string, Type> kvp in allPropertyNames)
                {
                    colHandle = dt.Columns.Add(kvp.Key, GetDataTableType(kvp.Value));
                    // The caption is the display name of whichever descriptor last set the entry:
                    // the first one seen, or the latest one with a differing type.
                    colHandle.Caption = globalName2DisplayName[kvp.Key];
                }
            }

            return dt;
        }

        /// <summary>
        /// Registers a not-in-use descriptor for every loaded Entity type that discovery has not
        /// already recorded, so the selection can list types that no drawing contains. Types
        /// already present keep their descriptor and IsInUse flag, which is why this runs after the
        /// drawings are read. BlockReference is skipped because block references are described per
        /// block name, and excluded key names are skipped too. With progress reporting
        /// NotifyProgress fires once per type, and a cancel stops the loop without any failure
        /// result.
        /// </summary>
        private void DiscoverGenericEntities(bool bReportProgress)
        {
            //examine all the entity types 
            //put in the _allTypeDescriptors
            Type t = null;
            IDxTypeDescriptor descriptor = null;
            Type[] allEntityTypes = GetAllEntityTypes();
            for (int i = 0; i < allEntityTypes.Length; i++)
            {
                t = allEntityTypes[i];
                if (null == t)
                {
                    continue;
                }
                if (bReportProgress)
                {
                    if (!NotifyProgress())
                    {
                        break;
                    }
                }
                
                if (t == typeof(BlockReference))
                { continue;
                }
				

                string keyName = DxTypeDescriptor.GetKeyName(t);
                descriptor = null; 
                if (DxTypeDescriptor.IsExcludedType(keyName))
                {
                    continue;
                }

                // Before any discovery the dictionary is null and every type is passed over.
                if (null == m_allTypeDescriptors)
                {
                    continue;
                }

                if (!m_allTypeDescriptors.TryGetValue(keyName, out descriptor))
                {
                    descriptor = new DxTypeDescriptor(t);
                    m_allTypeDescriptors[keyName] = descriptor;
                    if (null != descriptor)
                    {
                        descriptor.IsInUse = false;
                    }
                }
            }
        }

        /// <summary>
        /// The same pass without progress notifications.
        /// </summary>
        private void DiscoverGenericEntities()
        {
            //examine all the entity types 
            //put in the _allTypeDescriptors

            DiscoverGenericEntities(false);
        }

        /// <summary>
        /// Adds the types and properties found in one open database to m_allTypeDescriptors;
        /// typemap maps each runtime entity type to its ids. Inserts of BlockReference and
        /// MInsertBlock are described per named block definition, and every other type,
        /// MInsertBlock included, also gets a descriptor keyed by its type. Each descriptor met
        /// here is marked in use and its AddProperties reads this database. Returns false for
        /// missing inputs, a missing transaction or a cancel, which ends the whole discovery run.
        /// </summary>
        private bool DiscoverTypeAndPropertiesInOneDatabase(DatabaseWrapper dbw, Dictionary<Type, ObjectIdCollection> typemap, bool bReportProgress)
        {
            //for each type descriptor the collection of database object
            //add the property map to the descriptor.
            if( (null == dbw)||(null == typemap))
            {
                return false;
            }

            DwgSummaryCache.GetInfo(dbw.db);
            string keyname;
            IDxTypeDescriptor desc = null;
            // Block key names already handled in this database, so a block placed many times is
            // looked at once per database; a later database handles it again and calls
            // AddProperties with that database.
            List<String> enumeratedblocks = new List<string>();
            ReadOnlyTransaction readonlyTransaction = dbw.ReadOnlyTransaction;
            if ( null == readonlyTransaction )
            {
                return false;
            }

            foreach (KeyValuePair<Type, ObjectIdCollection> kvp in typemap)
            {
                if (bReportProgress)
                {
                    if (!NotifyProgress())
                    {
                        return false;
                    }
                }
                Type t = kvp.Key;
                if (t == typeof(BlockReference) || t == typeof(MInsertBlock))
                {
                    foreach (ObjectId id in kvp.Value)
                    {
                        if (bReportProgress)
                        {
                            if (!NotifyProgress())
                            {
                                return false;
                            }
                        }

                        Entity entity = readonlyTransaction.GetObject(id) as Entity;
                        if (null == entity )
                        {
                            continue;
                        }

                        BlockReference blockref = entity as BlockReference;
                        if (null == blockref )
                        {
                            continue;
                        }
                        BlockTableRecord btr;
                        // Dynamic block should be under consideration
                        ObjectId blkDefId = blockref.DynamicBlockTableRecord;
                        btr = readonlyTransaction.GetObject(blkDefId) as BlockTableRecord;

                        if (null == btr )
                        {
                            continue;
                        }
                        if( btr.IsAnonymous || btr.IsLayout )
                        {
                            continue;
                        }
                        keyname = BlockReferenceTypeDescriptor.GetKeyName(btr.Name);
                        if ( enumeratedblocks.Contains(keyname) )
                        {
                            continue;
                        }
                        desc = null;
                        enumeratedblocks.Add(keyname);
                        BlockReferenceTypeDescriptor blockTypeDesc;
                        if (m_allTypeDescriptors.ContainsKey(keyname))
                        {
                            // An existing entry under this key that is not a
                            // BlockReferenceTypeDescriptor casts to null and the block is skipped
                            // below.
                            blockTypeDesc = m_allTypeDescriptors[keyname] as BlockReferenceTypeDescriptor;
                        }
                        else
                        {
                            desc = blockTypeDesc = new BlockReferenceTypeDescriptor(btr.Name);
                            m_allTypeDescriptors[keyname] = blockTypeDesc;
                        }


                        if (null == blockTypeDesc)
                        {
                            continue;
                        }

                        blockTypeDesc.IsInUse = true;
                        blockTypeDesc.AddProperties(dbw);

                        // The first preview stored under a key stays, and later drawings do not
                        // replace it; a block without a preview icon leaves no entry, so a later
                        // database looks again.
                        if (!Settings.BlockToImageMap.ContainsKey(keyname))
                        {
                            Bitmap preview = null;
                            if (btr.HasPreviewIcon)
                            {
                                preview = btr.PreviewIcon;
                            }
                            if (preview != null)
                            {
                                Settings.BlockToImageMap.Add(keyname, preview);
                            }
                        }
                    }

                    // Plain block references are fully handled above; MInsertBlock goes on to get
                    // its type descriptor below as well.
                    if (t == typeof(BlockReference))
                    {
                        continue;
                    }
                }

                keyname = DxTypeDescriptor.GetKeyName(t);

                if (DxTypeDescriptor.IsExcludedType(keyname) )
                {
                    continue;
                }
                desc = null;
                // A type seen in an earlier database reuses its descriptor, and AddProperties runs
                // again with this database.
                if ( !m_allTypeDescriptors.TryGetValue(keyname, out desc) )
                {
                    desc = new DxTypeDescriptor(t);
                    m_allTypeDescriptors[keyname] = desc;
                }
                if( null != desc )
                {
                    desc.IsInUse = true;
                    desc.AddProperties(dbw);
                }
            }
            return true;
        }

        /// <summary>
        /// Adds a not-in-use descriptor for each named, non-layout block definition that
        /// IsDesirableBlockTableRecordToExtractSubEntities accepts for these flags and that has no
        /// entry yet, which covers definitions that no accepted reference in the drawing uses. Only
        /// the descriptor is made here; no properties are read from the database. Previews are
        /// stored keyed by the block name when the map has none under it yet. A cancel stops the
        /// walk early without a result.
        /// </summary>
        private void DiscoverUnusedBlocks(DatabaseWrapper dbw, ExtractFlags flags, bool bReportProgress)
        {
            //for all the blocks in the block table record
            //if the blocks satisfy the desirable condition
            //and not instead _allTypeDescriptors
            //then add it as not in used. the property....
            //may be add the property later.
            if (null == dbw)
            {
                return;
            }
            ReadOnlyTransaction readonlyTransaction = dbw.ReadOnlyTransaction;
            if (null == readonlyTransaction)
            {
                return;
            }

            ObjectId blkID = dbw.db.BlockTableId;
            BlockTable blkTable = readonlyTransaction.GetObject(blkID) as BlockTable;
            if (null == blkTable)
            {
                return;
            }

            IDxTypeDescriptor desc = null;
            BlockReferenceTypeDescriptor refDesc;
            foreach (ObjectId btrId in blkTable)
            {
                if (bReportProgress)
                {
                    if (!NotifyProgress())
                    {
                        break;
                    }
                }
                BlockTableRecord btr = readonlyTransaction.GetObject(btrId) as BlockTableRecord;
                if (null == btr)
                {
                    continue;
                }

                if (!btr.IsAnonymous
                    && !btr.IsLayout
                    && DatabaseWrapper.IsDesirableBlockTableRecordToExtractSubEntities(btr, flags))
                {
                    string keyname = BlockReferenceTypeDescriptor.GetKeyName(btr.Name);
                    desc = null;
                    if (!m_allTypeDescriptors.TryGetValue(keyname, out desc))
                    {
                        refDesc = new BlockReferenceTypeDescriptor(btr.Name);
                        m_allTypeDescriptors[keyname] = refDesc;
                        refDesc.IsInUse = false;

                        if (Settings != null
                            && Settings.BlockToImageMap != null
                            && !Settings.BlockToImageMap.ContainsKey(btr.Name))
                        {
                            Bitmap preview = null;
                            if (btr.HasPreviewIcon)
                            {
                                preview = btr.PreviewIcon;
                            }
                            if (preview != null)
                            {
                                Settings.BlockToImageMap.Add(btr.Name, preview);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same walk without progress notifications.
        /// </summary>
        private void DiscoverUnusedBlocks(DatabaseWrapper dbw, ExtractFlags flags)
        {
            //for all the blocks in the block table record
            //if the blocks satisfy the desirable condition
            //and not instead _allTypeDescriptors
            //then add it as not in used. the property....
            //may be add the property later.
            DiscoverUnusedBlocks(dbw, flags, false);
        }

        /// <summary>
        /// Expands an associative array into results. For each item, each non-erased source entity
        /// is read with the item's full transform: a source that is itself an array recurses with
        /// that transform, any other source gives its own entry, and a source that is a block
        /// reference accepted by IsDesirableBlockRef is also walked into its definition. Nested
        /// entries go into results as they come, while an item's direct entries wait in curResults
        /// and follow them, so within one item nested entries come first. processedBtrs is the
        /// chain of definitions being walked; any exception becomes false.
        /// </summary>
        private bool ExtractDataFromAssociativeArray(AssocArray ent, List<ObjectId> processedBtrs, List<ExtractedData> results, Matrix3d matrix)
        {
            if (null == ent)
            {
                return false;
            }

            try
            {
                // An array missing either its sources or its items gives false and no entries.
                ObjectIdCollection pSourceObjIds = ent.SourceEntities;
                ItemLocator[] items = ent.getItems(true);
                if (null == pSourceObjIds || null == items)
                    return false;

                ReadOnlyTransaction readonlyTransaction = CurrentDb.ReadOnlyTransaction;
                if (null == readonlyTransaction)
                {
                    return true;
                }

                ObjectId entID = ent.EntityId;
                // The array entity is opened again as a BlockReference to read its own block
                // transform.
                BlockReference entRef = readonlyTransaction.GetObject(entID) as BlockReference;
                if (null == entRef)
                {
                    return true;
                }

                Matrix3d btrPallette = entRef.BlockTransform;
                foreach (ItemLocator loc in items)
                {
                    Matrix3d itemTrans = ent.GetItemTransform(loc);
                    // An item's full placement is its own transform inside the array, then the
                    // array reference's block transform, then the transform inherited from any
                    // enclosing blocks. The two PreMultiplyBy calls build that chain in that
                    // order.
                    Matrix3d totalTransOfCopy = itemTrans.PreMultiplyBy(btrPallette);
                    Matrix3d trans = totalTransOfCopy.PreMultiplyBy(matrix);

                    List<ExtractedData> curResults = new List<ExtractedData>();
                    foreach (ObjectId id in pSourceObjIds)
                    {
                        // Erased sources, in either sense the id reports, are skipped.
                        if (false == id.IsErased && false == id.IsEffectivelyErased)
                        {
                            AssocArray entSourceArr = null;
                            if (null != id.ObjectClass
                                && id.ObjectClass.IsDerivedFrom(RXObject.GetClass(typeof(Entity))))
                            {
                                entSourceArr = AssocArray.GetAssociativeArray(id);
                            }
                            if (null != entSourceArr)
                            {
                                ExtractDataFromAssociativeArray(entSourceArr, processedBtrs, curResults, trans);
                            }
                            else
                            {
                                DBObject obj = readonlyTransaction.GetObject(id);
                                // The path of an array entry holds only the source entity, not the
                                // array or the item.
                                List<ObjectId> curIds = new List<ObjectId>();
                                curIds.Add(id);
                                Dictionary<String, Object> vals = ExtractPropertyValues(obj, trans);
                                if (null != vals)
                                {
                                    ExtractedData data = new ExtractedData(vals, curIds);
                                    curResults.Add(data);
                                }

                                BlockReference nestedBlockRef = obj as BlockReference;
                                if (nestedBlockRef != null)
                                {
                                    if (IsDesirableBlockRef(nestedBlockRef))
                                    {
                                        Matrix3d subTransform = nestedBlockRef.BlockTransform;
                                        // The nested reference's own transform goes under the item
                                        // transform, so its contents are placed by the reference,
                                        // then the item, then the array and any enclosing blocks.
                                        Matrix3d xform = subTransform.PreMultiplyBy(trans);
                                        //extract from the subblock tableRecord
                                        ObjectId subID = nestedBlockRef.BlockTableRecord;
                                        // A definition already on the current chain is not entered
                                        // again, which keeps a block that contains itself,
                                        // directly or through others, from recursing forever;
                                        // side-by-side references to the same definition are each
                                        // still walked.
                                        if (!processedBtrs.Contains(subID))
                                        {
                                            List<ExtractedData> subResults = new List<ExtractedData>();
                                            if (!ExtractDataFromBlockTableRecord(subID, processedBtrs, subResults, xform))
                                            {
                                                return true;
                                            }

                                            foreach (ExtractedData data in subResults)
                                            {
                                                ExtractedData tmp = new ExtractedData(data, curIds);
                                                results.Add(tmp);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    results.AddRange(curResults);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Walks the entities of one block definition with the transform accumulated from the
        /// enclosing references and appends their entries to results. Invisible and erased entities
        /// are skipped, arrays go to ExtractDataFromAssociativeArray with the same chain, and
        /// accepted nested references recurse into their definitions with the combined transform.
        /// btrId is pushed on processedBtrs for the walk and popped in finally, so the chain holds
        /// exactly the definitions between the top-level object and this one. Returns false for
        /// missing lists, database, transaction or definition, for a cancel and for a failed nested
        /// walk.
        /// </summary>
        private bool ExtractDataFromBlockTableRecord(ObjectId btrId, List<ObjectId> processedBtrs, List<ExtractedData> results, Matrix3d transform)
        {
            if (null == processedBtrs || null == results)
            {
                return false;
            }
            // Looked up on every call, and each level of nesting counts its own entities towards
            // the next multiple of 50.
            bool bReportProgress = HasProgressEventHandler();
            // Pushed before the try and popped in its finally, so the pair stays matched on every
            // exit; the null check above returns before either.
            processedBtrs.Add(btrId);
            try
            {
                List<ExtractedData> blocküresults = new List<ExtractedData>();
                if (null == CurrentDb)
                {
                    return false;
                }
                ReadOnlyTransaction readonlyTransaction = CurrentDb.ReadOnlyTransaction;
                if (null == readonlyTransaction)
                {
                    return false;
                }
                BlockTableRecord btr = readonlyTransaction.GetObject(btrId) as BlockTableRecord;
                if (null == btr)
                {
                    return false;
                }                
                // The definition id stays at the front; each entity id is pushed before its values
                // are read and popped in the inner finally, so the list is back to just the
                // definition before the next entity.
                List<ObjectId> curIds = new List<ObjectId>();
                curIds.Add(btrId);

                int progress = 0;
                foreach (ObjectId id in btr)
                {
                    if (false == id.IsErased && false == id.IsEffectivelyErased)
                    {
                        if (bReportProgress)
                        {
                            progress++;
                            if( 0 == progress % 50 )
                            {
                                if(!NotifyProgress() )
                                {
                                    return false;
                                }
                            }
                        }

                        DBObject obj = readonlyTransaction.GetObject(id);
                        Entity ent = obj as Entity;
                        // Only entities carry visibility; objects that are not entities always go
                        // on to be read.
                        if (ent != null && !ent.Visible)
                        {
                            continue;
                        }
                        bool bAdded = false;
                        try
                        {
                            curIds.Add(id);
                            AssocArray entArr = null;
                            if (null != id.ObjectClass
                                && id.ObjectClass.IsDerivedFrom(RXObject.GetClass(typeof(Entity))))
                            {
                                entArr = AssocArray.GetAssociativeArray(id);
                            }
                            if (null != entArr)
                            {
                                // Array entries are added to results directly, with the paths the
                                // array code gives them rather than this definition's path.
                                ExtractDataFromAssociativeArray(entArr, processedBtrs, results, transform);
                            }
                            else
                            {
                                Dictionary<String, Object> vals = ExtractPropertyValues(obj, transform);
                                if (null != vals)
                                {
                                    ExtractedData data = new ExtractedData(vals, curIds);
                                    blocküresults.Add(data);
                                    results.Add(data);
                                }

                                BlockReference nestedBlockRef = obj as BlockReference;
                                if (nestedBlockRef != null)
                                {
                                    if (IsDesirableBlockRef(nestedBlockRef))
                                    {
                                        Matrix3d subTransform = nestedBlockRef.BlockTransform;
                                        Matrix3d xform = subTransform.PreMultiplyBy(transform);
                                        //extract from the subblock tableRecord

                                        ObjectId subID = nestedBlockRef.BlockTableRecord;
                                        if (!processedBtrs.Contains(subID))
                                        {
                                            List<ExtractedData> subResults = new List<ExtractedData>();
                                            // A failed nested walk ends this one with false,
                                            // leaving the remaining entities of this definition
                                            // unread.
                                            if (!ExtractDataFromBlockTableRecord(subID, processedBtrs, subResults, xform))
                                            {
                                                return false;
                                            }

                                            foreach (ExtractedData data in subResults)
                                            {
                                                ExtractedData tmp = new ExtractedData(data, curIds);
                                                results.Add(tmp);
                                                blocküresults.Add(tmp);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            curIds.RemoveAt(curIds.Count - 1);
                        }
                    }


                }
                return true;
            }
            finally
            {
                processedBtrs.RemoveAt(processedBtrs.Count - 1);
            }
        }

        /// <summary>
        /// Builds a space-separated handle string: for each id in ids the reference's handle and
        /// then its definition's handle, and last the object's own handle. Example: ids with one
        /// reference printing as 4F whose definition prints as 1C, and an id printing as 9A, give
        /// "4F 1C 9A"; with empty ids the result is just "9A". An id in ids that is not a block
        /// reference, a null id, null ids or any exception gives null. It opens its own wrapper on
        /// the object's database and disposes the transaction through using.
        /// </summary>
        private string ExtractPublishObjectHandle(ObjectId id, ObjectIdCollection ids)
        {
            try
            {
                if (!id.IsNull && null != ids)
                {
                    StringBuilder sb = new StringBuilder();
                    //attach the parent's btr's handle
                    if (ids.Count > 0)
                    {
                        DatabaseWrapper dbw = new DatabaseWrapper(id.Database);
                        ReadOnlyTransaction readonlyTransaction = null;
                        using ( readonlyTransaction = dbw.ReadOnlyTransaction)
                        {                            
                            foreach (ObjectId id1 in ids)
                            {
                                sb.Append(id1.Handle.ToString());
                                sb.Append(" ");
                                BlockReference blkRef = readonlyTransaction.GetObject(id1) as BlockReference;
                                if (null == blkRef)
                                {
                                    return null;
                                }

                                ObjectId btrId = blkRef.BlockTableRecord;
                                sb.Append(btrId.Handle.ToString());
                                sb.Append(" ");
                            }
                        }
                    }
                    //it itself is a child appended at the back
                    sb.Append(id.Handle.ToString());
                    return sb.ToString();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Adds every external reference of the drawing to the settings' drawing list, as file
        /// references resolved against rootdir. Named, non-layout definitions marked as coming from
        /// an external reference are asked for their database with GetXrefDatabase(false), and ones
        /// that return none are skipped. db must be the open database, since its block table is
        /// read through CurrentDb's transaction; with either missing it throws WrongDatabase.
        /// </summary>
        private void ExtractXrefFileName(Database db, string rootdir)
        {
            //so we want the block table record here.
            if ((null == db) || (null == CurrentDb))
            {
                throw new Runtime.Exception(ErrorStatus.WrongDatabase);
            }

            ReadOnlyTransaction readonlyTransaction = CurrentDb.ReadOnlyTransaction;
            if (null == readonlyTransaction)
            {
                return;
            }

            ObjectId blkID = db.BlockTableId;
            BlockTable blkTable = readonlyTransaction.GetObject(blkID) as BlockTable;
            if (null == blkTable)
            {
                return;
            }

            foreach (ObjectId btrId in blkTable)
            {
                BlockTableRecord btr = readonlyTransaction.GetObject(btrId) as BlockTableRecord;
                if (null == btr)
                {
                    continue;
                }
                if (!btr.IsAnonymous && !btr.IsLayout)
                {
                    if (btr.IsFromExternalReference)
                    {
                        Database newdb = btr.GetXrefDatabase(false);
                        if (newdb != null)
                        {
                            DxFileReference fileref = new DxFileReference(rootdir, newdb.Filename);
                            if (null != m_settings && null != m_settings.DrawingList)
                            {
                                //add the file with name
                                m_settings.DrawingList.AddXrefFile(fileref);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a selected descriptor by the type's key name. m_typeMap holds only the selected
        /// descriptors and is filled by ExtractData, so unselected types, and every type before
        /// extraction, give null and their objects yield no entry.
        /// </summary>
        private IDxTypeDescriptor FindBestTypeDescriptor(Type type)
        {
            IDxTypeDescriptor descriptor = null;
            string keyname = GetTypeDescriptorKey(type);
            descriptor = null;
            if (null != m_typeMap)
            {
                m_typeMap.TryGetValue(keyname, out descriptor);
            }
            return descriptor;
        }

        /// <summary>
        /// Only an object whose exact type is BlockReference, not a subclass, is looked up by its
        /// human-readable block name; a reference whose name starts with "*T" falls back to the
        /// type lookup like any other object. A named reference whose block key is not selected
        /// gives null rather than the generic BlockReference descriptor.
        /// </summary>
        private IDxTypeDescriptor FindBestTypeDescriptor(DBObject obj)
        {
            if (null == obj)
            {
                return null;
            }

            IDxTypeDescriptor descriptor = null;
            //if the entity is a block reference we have to find it by name, not by type
            if (obj.GetType() == typeof(BlockReference))
            {
                BlockReference brf = obj as BlockReference;
                if ( (null != brf) && (null != brf.Name) && ( !brf.Name.StartsWith("*T") ) )
                {
                    string keyname = GetTypeDescriptorKey(brf);
                    descriptor = null;
                    if (!m_typeMap.TryGetValue(keyname, out descriptor))
                    {
                        return null;
                    }
                    return descriptor;
                }
            }
            return FindBestTypeDescriptor(obj.GetType());
        }

        /// <summary>
        /// Collects Entity and every type deriving from it among the exported types of all
        /// assemblies loaded at call time, so the result depends on which assemblies are loaded by
        /// then. An assembly whose exported types cannot be listed is skipped: any exception moves
        /// on to the next assembly.
        /// </summary>
        private Type[] GetAllEntityTypes()
        {
            List<Type> entityTypes = new List<Type>();
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            for (int j = 0; j < assemblies.Length; j++)
            {
                Assembly asm = assemblies[j];
                try
                {
                    
                    Type[] types = asm.GetExportedTypes();
                    for (int i = 0; i < types.Length; i++)
                    {
                        Type t = types[i];
                        if (t == typeof(Entity) || t.IsSubclassOf(typeof(Entity)))
                        {
                            entityTypes.Add(t);
                            
                        }
                    }
                }
                catch (Runtime.Exception ) 
				{
                    continue;
                }catch (System.Runtime.InteropServices.COMException)
				{
					continue;
				}
                catch( Exception )
                {
                    continue;
                }
            }

            return entityTypes.ToArray();
        }

        /// <summary>
        /// Maps a property type to its column type: DateTime, decimal, string, TimeSpan and
        /// primitives such as int, double and bool stay as they are; everything else, null
        /// included, becomes string. A Point3d, for example, lands in a string column as its
        /// ToString text, and enums get string columns too, which the enum localisation in
        /// ExtractPropertyValues depends on.
        /// </summary>
        private Type GetDataTableType(Type type)
        {
            if (null == type)
            {
                return typeof(string);
            }
            if ((typeof(DateTime) == type)
                || (typeof(decimal) == type)
                || (typeof(string) == type)
                || (typeof(TimeSpan) == type)
                || (type.IsPrimitive))
            {
                return type;
            }
            else
            {
                return typeof(string);
            }
        }

        /// <summary>
        /// Gives the top-level ids of one drawing. When the settings hold selected handles, only
        /// those that resolve to a valid, non-null id in this database are used and no space is
        /// walked. Otherwise each space from GetLayoutIds is opened and all its entities taken,
        /// except the geo location object, which is added itself rather than walked.
        /// </summary>
        private ObjectIdCollection GetEntitiesToExtractFrom(DatabaseWrapper dbw)
        {
            if (null == dbw)
            {
                return null;
            }

            ObjectIdCollection ids = new ObjectIdCollection();

            bool bUseSelectedEntities = false;
            if (null != Settings
                && null!=Settings.SelectedObjects
                && Settings.SelectedObjects.Count >0)
            {
                bUseSelectedEntities = true;
            }
            if (bUseSelectedEntities)
            {
                foreach(Handle hdl in Settings.SelectedObjects)
                {
                    if(null != dbw.db)
                    {

                        ObjectId id = dbw.db.GetObjectId(false, hdl, 0);
                        if (!id.IsNull && id.IsValid)
                        {
                            ids.Add(id);
                        }
                    }
                }
                return ids;
            }

            ReadOnlyTransaction readonlyTransaction = dbw.ReadOnlyTransaction;
            ObjectId geoObjID = dbw.GeoObjectId;
            foreach (ObjectId layoutID in GetLayoutIds(dbw))
            {
                // The geo location id sits in the same list as the spaces, so it is told apart by
                // comparison and kept as one object.
                if (!geoObjID.Equals(layoutID))
                {
                    BlockTableRecord layoutBtr = readonlyTransaction.GetObject(layoutID) as BlockTableRecord;
                    foreach (ObjectId id in layoutBtr)
                    {
                        ids.Add(id);
                    }
                }
                else
                {
                    ids.Add(layoutID);
                }

            }
            return ids;
        }

        /// <summary>
        /// With ModelSpaceOnly set, returns only the model space id. Otherwise the geo location
        /// object comes first, when there is one and it opens as GeoLocationData, followed by every
        /// layout block record in block table order. A missing block table gives null.
        /// </summary>
        private ObjectIdCollection GetLayoutIds(DatabaseWrapper dbw)
        {
            if (null == dbw)
            {
                return null;
            }

            // The flag is tested on the integer value of the flags, so other bits set alongside it
            // do not matter.
            bool bModelSpaceOnly = ( 0 != (((int)Settings.ExtractFlags) & (int)ExtractFlags.ModelSpaceOnly) );

            ObjectIdCollection result = new ObjectIdCollection();
            if (bModelSpaceOnly)
            {
                ObjectId mspaceId = dbw.ModelSpaceId;
                result.Add(mspaceId);
                return result;
            }

            ReadOnlyTransaction readonlyTransaction = dbw.ReadOnlyTransaction;
            
            ObjectId geoObjID = dbw.GeoObjectId;
            if (geoObjID != ObjectId.Null
                && ((readonlyTransaction.GetObject(geoObjID) as GeoLocationData) != null))
            {
                result.Add(geoObjID);
            }

            ObjectId blkid = dbw.db.BlockTableId;
            BlockTable blkTable = readonlyTransaction.GetObject(blkid) as BlockTable;
            if (null == blkTable)
            {
                return null;
            }
            foreach (ObjectId btrId in blkTable)
            {
                BlockTableRecord btr = readonlyTransaction.GetObject(btrId) as BlockTableRecord;
                if (null != btr && btr.IsLayout)
                {
                    result.Add(btrId);
                }
            }
            return result;
        }
        

        /// <summary>
        /// Reads the values of every property of the object's selected descriptor, scaled for units
        /// by GetPropertyValue, and converts each to the type of its column. For string columns
        /// non-strings become text, and enum values are then swapped for a localised name when the
        /// helper has one. For other columns the value goes through Convert.ChangeType when its
        /// runtime type differs. Null values leave the key out, so the cell stays DBNull; an object
        /// without a selected descriptor gives null and no row.
        /// </summary>
        private Dictionary<string, object> ExtractPropertyValues(DBObject obj)
        {
            //look up the propertly map
            //for each property descriptor, if it is there,apply the getvalue

            if (null == obj)
            {
                return null;
            }
            IDxTypeDescriptor descriptor = FindBestTypeDescriptor(obj);
            if (null == descriptor)
            {
                return null;
            }

            string col_name;
            Dictionary<string, object> result = new Dictionary<string, object>(descriptor.PropertyMap.Count);
            foreach (KeyValuePair<string, IDxPropertyDescriptor> kvp in descriptor.PropertyMap)
            {
                IDxPropertyDescriptor prop = kvp.Value;
                object val = GetPropertyValue(obj, prop);
                if (null != val)
                {
                    if (m_extractedData.Columns[prop.GlobalName].DataType == typeof(string))
                    {
                        if (val.GetType() != typeof(string))
                        {
                            val = val.ToString();
                        }

                        if (prop.PropertyType.BaseType == typeof(Enum))
                        {
                            tryGetSectionSliceName(obj, prop, val);

                            // The localisation key joins "Enum.", the enum's full type name and
                            // the value text: a value Right of an enum type N.Align gives
                            // "Enum.N.Align.Right". The lookup also takes descriptor.Type, and a
                            // null or empty answer leaves the text value in place.
                            string localstring = "Enum." + prop.PropertyType.FullName + "." + val;
                            string s = (string)val;
                            if(localstring == null)
                            {
                                s = "";
                            }
                            else
                            {
                                s = val.ToString();
                            }

                            col_name = DxLocalizedNameHelper.GetLocalizedName(localstring, descriptor.Type);
                                
                            if (null != col_name && col_name.Length > 0)
                            {
                                val = col_name;
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // Example: an int 5 for a double column becomes 5.0. A value that is
                            // not IConvertible raises InvalidCastException, which is traced below
                            // and leaves the unconverted value to be stored.
                            if (val.GetType() != m_extractedData.Columns[prop.GlobalName].DataType)
                            {
                                val = Convert.ChangeType(val, m_extractedData.Columns[prop.GlobalName].DataType);
                            }
                        }
                        catch (InvalidCastException)
                        {
                            Trace.WriteLine("Failed to cast property value to type.  Property: {" + prop.GlobalName + "}.  Original Type: {" + prop.PropertyType.ToString() + "}  Target Type: {" + m_extractedData.Columns[prop.GlobalName].DataType.ToString() + "}", "DxDrawingDataExtractor");
                        }
                    }
                    if (null != val)
                    {
                        TranslateReservedStringProperty(prop, val);
                        result[prop.GlobalName] = val;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Extracts one top-level object and, with the Nested flag, the contents of the block it
        /// references. An associative array is expanded with the identity transform and gives no
        /// entry of its own. Otherwise an invisible entity gives true with no entries, and the
        /// object gives one entry with its id as path. A block reference accepted by
        /// IsDesirableBlockRef is walked into its definition with its block transform, each nested
        /// entry being combined with the reference's path; curIds serves both as that path and as
        /// the chain handed down. Exceptions and failed walks give false.
        /// </summary>
        private bool ExtractDataFromOneObject(ObjectId id, List<ExtractedData> results)
        {
            bool bResult = false;
            try
            {
                if (!id.IsErased && !id.IsEffectivelyErased)
                {
                    List<ObjectId> curIds = new List<ObjectId>();
                    AssocArray entArr = null;
                    if (null != id.ObjectClass
                        && id.ObjectClass.IsDerivedFrom(RXObject.GetClass(typeof(Entity))))
                    {
                        // Only ids whose class derives from Entity are asked for an array.
                        entArr = AssocArray.GetAssociativeArray(id);
                    }
                    if (null != entArr)
                    {
                        Matrix3d trans = Matrix3d.Identity;
                        // An empty list is passed as the definition chain, as no block encloses a
                        // top-level object.
                        return ExtractDataFromAssociativeArray(entArr, curIds, results, trans);
                    }

                    DBObject obj = CurrentDb.ReadOnlyTransaction.GetObject(id);
                    if (null == obj)
                    {
                        return false;
                    }
                    Entity ent = obj as Entity;
                    if (ent != null)
                    {
                        if (!ent.Visible)
                        {
                            return true;
                        }
                    }

                    //the original entity
                    curIds.Add(id);

                    Dictionary<String, Object> vals = ExtractPropertyValues(obj);
                    if (null != vals)
                    {
                        ExtractedData data = new ExtractedData(vals, curIds);
                        results.Add(data);
                    }
                    // Without the Nested flag only the object itself is extracted, block
                    // references included.
                    if ( 0 == (m_settings.ExtractFlags & ExtractFlags.Nested) )
                    {
                        return true;
                    }

                    BlockReference blkRef = obj as BlockReference;
                    if (blkRef != null)
                    {
                        if (IsDesirableBlockRef(blkRef))
                        {
                            ObjectId subID = blkRef.BlockTableRecord;

                            List<ExtractedData> subResults = new List<ExtractedData>();
                            // The top-level reference's transform starts the chain of transforms
                            // under which nested walks place their points.
                            Matrix3d trans = blkRef.BlockTransform;
                            if ( !ExtractDataFromBlockTableRecord(subID, curIds, subResults, trans) )
                            {
                                return false;
                            }

                            foreach (ExtractedData data in subResults)
                            {
                                ExtractedData tmp = new ExtractedData(data, curIds);
                                results.Add(tmp);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }


        }

        /// <summary>
        /// Reads one property and scales it with m_unitsFactor according to its UnitType. Distances
        /// are multiplied once, areas twice and volumes three times; angles and values of
        /// descriptors that are not DxPropertyDescriptor pass through. With a factor of 2, a
        /// distance 3 becomes 6, an area 3 becomes 12 and a volume 3 becomes 24. Null for a null
        /// object, descriptor or value.
        /// </summary>
        private object GetPropertyValue(DBObject obj, IDxPropertyDescriptor prop)
        {
            if ( null != obj && null != prop )
            {
                object val = prop.GetValue(obj);
                if (null == val)
                {
                    return null;
                }

                DxPropertyDescriptor dxprop = prop as DxPropertyDescriptor;
                if (dxprop == null)
                {
                    return val;
                }

                // These are the works units of geometry extraction                

                switch (dxprop.UnitType)
                {
                    // Point2d and Point3d values are scaled as points, so (1,2,3) with factor 2
                    // becomes (2,4,6); a Vector3d is scaled only for the "Delta" property. A
                    // sub-property, one coordinate of such a value, is scaled as a double under
                    // the same rules for its base. The check compares the exact descriptor type,
                    // so a class derived from DxSubPropertyDescriptor is not taken as one.
                    case UnitType.Unitless:
                        if (dxprop.PropertyType == typeof(Point2d))
                        {
                            Point2d pt2d = (Point2d)val;
                            return (Point2d)(pt2d * m_unitsFactor);
                        }
                        else if (dxprop.PropertyType == typeof(Point3d))
                        {
                            Point3d pt3d = (Point3d)val;
                            return (Point3d)(pt3d * m_unitsFactor);
                        }
                        else if (dxprop.PropertyType == typeof(Vector3d))
                        {
                            if (dxprop.GlobalName == "Delta")
                            {
                                Vector3d vec = (Vector3d)val;
                                val = (Vector3d)(vec * m_unitsFactor);
                            }
                            return val;
                        }
                        else if (dxprop.GetType() == typeof(DxSubPropertyDescriptor))
                        {
                            DxSubPropertyDescriptor dxsubprop = dxprop as DxSubPropertyDescriptor;
                            if (dxsubprop.BasePropertyType == typeof(Point2d))
                            {
                                double dist = (double)val;
                                return (double)(dist * m_unitsFactor);
                            }
                            else if (dxsubprop.BasePropertyType == typeof(Point3d))
                            {
                                double dist = (double)val;
                                return (double)(dist * m_unitsFactor);
                            }
                            else if (dxsubprop.BasePropertyType == typeof(Vector3d))
                            {
                                if (dxsubprop.BaseGlobalName == "Delta")
                                {
                                    double dist = (double)val;
                                    val = (double)(dist * m_unitsFactor);
                                }
                            }
                        }
                        return val;

                    case UnitType.Distance:
                        // Only double values are scaled here and for area and volume; an int or
                        // float passes through unchanged.
                        if (val.GetType() == typeof(double))
                        {
                            double val1 = (double)val;
                            val = (double)(val1 * m_unitsFactor);
                        }
                        return val;

                    case UnitType.Area:
                        if (val.GetType() == typeof(double))
                        {
                            double dist = (double)val;
                            val = (double)(dist * m_unitsFactor * m_unitsFactor);
                        }
                        return val;

                    // Angles do not depend on length units, so they are returned as read.
                    case UnitType.Angle:
                        return val;

                    case UnitType.Volume:
                        if (val.GetType() == typeof(double))
                        {
                            double dist = (double)val;
                            val = (double)(dist * m_unitsFactor * m_unitsFactor * m_unitsFactor);
                        }

                        return val;
                }
                return val;
            }
            return null;
        }

        private string GetTypeDescriptorKey(Type type)
        {
            return DxTypeDescriptor.GetKeyName(type);
        }

        private string GetTypeDescriptorKey(BlockReference blockref)
        {
            if ( null != CurrentDb && null != CurrentDb.ReadOnlyTransaction )
            {
                return BlockReferenceTypeDescriptor.GetKeyName(DxUtil.GetHumanReadableBlockName(blockref, CurrentDb.ReadOnlyTransaction.Transaction));
            }
            return "";
        }

        /// <summary>
        /// True when at least one handler is subscribed; removing the last handler leaves the field
        /// null through Delegate.Remove, which the first check covers.
        /// </summary>
        private bool HasProgressEventHandler()
        {
            if (null == m_pProgressHandler)
            {
                return false;
            }


            return (null != m_pProgressHandler.GetInvocationList()
                   && m_pProgressHandler.GetInvocationList().Length > 0);

        }

        /// <summary>
        /// False for a null reference and, with ModelSpaceOnly set, for a reference whose BlockName
        /// SymbolUtilityServices reports as a paper space name; true otherwise.
        /// </summary>
        private bool IsBlockReferenceInRightSpace(BlockReference brf, ExtractFlags flags)
        {
            if (null == brf)
            {
                return false;
            }
            if ((ExtractFlags.ModelSpaceOnly & flags) > 0)
            {
                if (EvnoTec.ZaldeLix.DatabaseServices.SymbolUtilityServices.IsBlockPaperSpaceName(brf.BlockName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Decides whether a block reference is walked into its definition. Invisible references,
        /// non-uniformly scaled ones, references to layouts, to anonymous definitions unless the
        /// reference is a dynamic block, and to external or dependent definitions unless
        /// XrefDependent is set are all rejected. A non-uniform scale also sets NonUniformBlock and
        /// calls the progress handler directly, outside NotifyProgress, so a CancelExport set there
        /// is acted on only at the next NotifyProgress; a uniform scale clears the flag again.
        /// </summary>
        private bool IsDesirableBlockRef(BlockReference blockRef)
        {
            if (null == blockRef)
            {
                return false;
            }

            if (false == blockRef.Visible)
            {
                return false;
            }

            if (null == m_progressEventArgs)
            {
                return false;
            }

            Scale3d scale = blockRef.ScaleFactors;

            if (false == scale.IsProportional())
            {
                m_progressEventArgs.NonUniformBlock = true;
                if (null != m_pProgressHandler)
                {
                    m_pProgressHandler(this, m_progressEventArgs);
                }
                return false;
            }

            m_progressEventArgs.NonUniformBlock = false;

            ObjectId blkRecId = blockRef.BlockTableRecord;
            if ((null == CurrentDb)
                || (null == CurrentDb.ReadOnlyTransaction))
            {
                return false;
            }

            BlockTableRecord blkRec = CurrentDb.ReadOnlyTransaction.GetObject(blkRecId) as BlockTableRecord;
            if (null == blkRec)
            {
                return false;
            }

            bool bAllowXRefDependent = false;
            if (null !=Settings)
            {
                bAllowXRefDependent = (0 != (Settings.ExtractFlags & ExtractFlags.XrefDependent));
            }

            if (blkRec.IsLayout)
            {
                return false;
            }


            if( blkRec.IsAnonymous && (! blockRef.IsDynamicBlock) )
            {
                return false;
            }
            
            if (false == bAllowXRefDependent &&
                (blkRec.IsDependent || blkRec.IsFromExternalReference))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tells whether s matches, ignoring case, the reserved string of the given kind. The first
        /// call fills both static dictionaries for every ReservedStringEnumType, calling
        /// GetReservedString with false for m_reservedStringsGlobal and true for
        /// m_reservedStringsLocal; the comparison uses only the first. The dictionaries are shared
        /// by all instances and filled once.
        /// </summary>
        private bool IsReservedString(string s, ReservedStringEnumType type)
        {
            if (null == m_reservedStringsGlobal)
            {
                //we initialize all the m_reservedStrings here.
                Array allEnums = Enum.GetValues(typeof(ReservedStringEnumType));
                if (null == allEnums)
                {
                    return false;
                }

                m_reservedStringsGlobal = new Dictionary<ReservedStringEnumType, String>(allEnums.Length);
                m_reservedStringsLocal = new Dictionary<ReservedStringEnumType, string>(allEnums.Length);
                foreach (ReservedStringEnumType curtype in allEnums)
                {
                    m_reservedStringsGlobal[curtype] = EvnoTec.ZaldeLix.Runtime.Utilities.GetReservedString(curtype, false);
                    m_reservedStringsLocal[curtype] = EvnoTec.ZaldeLix.Runtime.Utilities.GetReservedString(curtype, true);

                }
            }

            return (0 == string.Compare(s, m_reservedStringsGlobal[type], true));
        }

        /// <summary>
        /// Sends the shared progress arguments to the handlers and returns false when one of them
        /// has set CancelExport; with no handler it returns true. CancelExport is cleared only at
        /// the start of a run with a handler, so after a cancel each later call also returns false
        /// until then.
        /// </summary>
        private bool NotifyProgress()
        {
            bool result = true;
            if (null != m_pProgressHandler)
            {
                DxProgressEventArgs args = m_progressEventArgs;
                if (null != args)
                {
                    m_pProgressHandler(this, args);
                    result = (m_progressEventArgs.CancelExport) ? false : true;
                }
            }
            return result;
        }

        /// <summary>
        /// Drops the open database, the extracted data, both descriptor dictionaries and the block
        /// cache and resets the progress arguments; the discovery methods call it before passing an
        /// exception on.
        /// </summary>
        private void ResetState()
        {
            ClearCurrentDb();
            m_extractedData = null;
            m_allTypeDescriptors = null;
            m_typeMap = null;
            m_cachedBlockData = null;
            if (null != m_progressEventArgs)
            {
                m_progressEventArgs.reset();
            }

        }

        /// <summary>
        /// Closes any open drawing and opens filename as the current database. On an error status
        /// the wrapper stays in m_dbw and is disposed by the next ClearCurrentDb; the block cache
        /// is made only once the open succeeds.
        /// </summary>
        private ErrorStatus SetCurrentDb(string filename)
        {
            ClearCurrentDb();
            m_dbw = new DatabaseWrapper(filename);

            if (EvnoTec.ZaldeLix.Runtime.ErrorStatus.OK != m_dbw.ErrorStatus)
            {
                return m_dbw.ErrorStatus;
            }
            m_cachedBlockData = new Dictionary<ObjectId, List<ExtractedData>>();
            return ErrorStatus.OK;


        }

        /// <summary>
        /// Reports whether a property declared on Entity holds a reserved value allowed for it:
        /// ByBlock or ByLayer for Linetype, LineWeight, Color, Material and PlotStyleName, plus
        /// Continuous for Linetype, Global for Material, and ByColor and Normal for PlotStyleName.
        /// Matching is case-insensitive through IsReservedString. Other property names, other
        /// component types and null input give false.
        /// </summary>
        private bool TranslateReservedStringProperty(IDxPropertyDescriptor prop, object o)
        {
            if (null != prop && null != o)
            {
                // ComponentType is compared exactly, so properties declared on types derived from
                // Entity are not checked.
                if (null != prop.PropertyDescriptor
                    && typeof(Entity) == prop.PropertyDescriptor.ComponentType)
                {
                    string s = o.ToString();
                    if (prop.GlobalName == "Linetype")
                    {
                        if (IsReservedString(s, ReservedStringEnumType.ByBlock))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByBlock];
                            return true;
                        }
                        else if (IsReservedString(s, ReservedStringEnumType.ByLayer))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByLayer];
                            return true;
                        }
                        else if (IsReservedString(s, ReservedStringEnumType.Continuous))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.Continuous];
                            return true;
                        }
                    }
                    else if (prop.GlobalName == "LineWeight")
                    {
                        if (IsReservedString(s, ReservedStringEnumType.ByBlock))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByBlock];
                            return true;
                        }
                        else if (IsReservedString(s, ReservedStringEnumType.ByLayer))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByLayer];
                            return true;
                        }
                    }
                    else if (prop.GlobalName == "Color")
                    {
                        if (IsReservedString(s, ReservedStringEnumType.ByBlock))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByBlock];
                            return true;
                        }
                        else if (IsReservedString(s, ReservedStringEnumType.ByLayer))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByLayer];
                            return true;
                        }
                    }
                    else if (prop.GlobalName == "Material")
                    {
                        if (IsReservedString(s, ReservedStringEnumType.ByBlock))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByBlock];
                            return true;
                        }
                        else if (IsReservedString(s, ReservedStringEnumType.ByLayer))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByLayer];
                            return true;
                        }
                        else if (IsReservedString(s, ReservedStringEnumType.Global))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.Global];
                            return true;

                        }
                    }
                    else if (prop.GlobalName == "PlotStyleName")
                    {
                        if (IsReservedString(s, ReservedStringEnumType.ByBlock))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByBlock];
                            return true;
                        }
                        else if (IsReservedString(s, ReservedStringEnumType.ByLayer))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByLayer];
                            return true;
                        }
                        else if (IsReservedString(s, ReservedStringEnumType.ByColor))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.ByColor];
                            return true;
                        }
                        else if (IsReservedString(s, ReservedStringEnumType.Normal))
                        {
                            string localStr = m_reservedStringsLocal[ReservedStringEnumType.Normal];
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        private static void tryGetSectionSliceName(DBObject obj, IDxPropertyDescriptor prop, object val)
        {
            if( (null == obj) || (null == prop) )
            {
                return;
            }
            if (obj.GetType() == typeof(Section) && prop.GlobalName == "State")
            {
                Section s = obj as Section;
                if (s != null)
                {
                    bool isSlice = s.IsSlice;
                }
            }
        }

        /// <summary>
        /// Adds to the parent's wizard selection the discovered block types whose block name the
        /// block-file settings list. It runs only for DxDrawingDataExtractorSettings loaded from a
        /// block file, with a parent set and with both the XrefDependent and Nested flags. Only
        /// descriptors with per-instance properties count, the block name being the text after the
        /// last "|" of the GlobalName; names already selected are not added twice.
        /// </summary>
        private void UpdateSelectedTypesForBlkTemplate()
        {
            //to update the SelectedTypesAndproperties of the wizardsetting from the settings
            DxDrawingDataExtractorSettings settings = Settings as DxDrawingDataExtractorSettings;
            if (null == settings ||
                !settings.IsFromBlkFile)
            {
                return;
            }

            if (null == m_extractionsettings)
                return;

            if (0 == (settings.ExtractFlags & ExtractFlags.XrefDependent) ||
                0 == (settings.ExtractFlags & ExtractFlags.Nested))
            {
                return;
            }
            //foreach descriptors
            //for the descriptors haivng per-instance propeoties , if it is not
            // referenced to the selectedtypes of the wizardsetting
            //add it , so the dialog of data selection will look fine
            int pos;
            IDxTypeDescriptor descriptor;
            foreach (IDxTypeDescriptor desc in DiscoveredTypesAndProperties)
            {
                descriptor = desc as IDxTypeDescriptor;
                if (descriptor.HasPerInstanceProperties)
                {
                    // Example: a GlobalName "Blocks|Door" gives pos 6 and the name "Door"; a name
                    // ending in "|" or without one is passed over by the checks below.
                    pos = descriptor.GlobalName.LastIndexOf("|");
                    //if the block name can be found in the settings' blkblock name
                    //then add it to the selectedtypename list
                    if ((-1 != pos) && (pos < (descriptor.GlobalName.Length - 1)) &&
                        settings.BlkBlockNames.Contains(descriptor.GlobalName.Substring(pos + 1)) &&
                        !m_extractionsettings.WizardSettings.SelectedTypeNames.Contains(descriptor.GlobalName))
                    {
                        m_extractionsettings.WizardSettings.SelectedTypeNames.Add(descriptor.GlobalName);
                    }
                }
            }
        }

        // ---------------- Interface Virtual/hidden method--------
		
        /// <summary>
        /// Discovers the types and properties of every drawing of the settings' drawing list
        /// (files, and the drawings of its folders that match their wildcards), resolved against
        /// rootdir. Drawings that are missing or cannot be read are reported through OnError and
        /// skipped.
        /// </summary>
        public virtual bool DiscoverTypesAndProperties(string rootdir)
        {
            try
            {
                if ((null == Settings) || (null == Settings.DrawingList))
                {
                    return false;
                }

                bool bReportProgress = HasProgressEventHandler();
                List<IDxFileReference> files = Settings.DrawingList.GetAllFiles(rootdir);
                if (bReportProgress && (null != m_progressEventArgs))
                {
                    // TotalFileNum and CancelExport are set only with a handler, and CurFileNum
                    // then counts the files from 1.
                    m_progressEventArgs.TotalFileNum = files.Count;
                    m_progressEventArgs.CancelExport = false;
                }

                // Each run starts a new dictionary, so descriptors of an earlier discovery are
                // dropped, and the drawing summary cache is emptied.
                m_allTypeDescriptors = new Dictionary<string, IDxTypeDescriptor>();
                DwgSummaryCache.Clear();
                DxErrorEventArgs errorEventArgs = new DxErrorEventArgs();
                int nCurFile = 0;
                foreach (IDxFileReference fileRef in files)
                {
                    string filename = fileRef.Resolve(rootdir);
                    // A reference that resolves to an empty string is tried by its own text
                    // instead.
                    if (0 == filename.Length)
                    {
                        filename = fileRef.ToString();
                    }
                    if (bReportProgress)
                    {
                        nCurFile++;
                        m_progressEventArgs.CurFileNum = nCurFile;
                        m_progressEventArgs.FileName = filename;
                        if (!NotifyProgress())
                        {
                            return false;
                        }
                    }
                    // Missing files and files that fail to open are listed for OnError and
                    // skipped; a failure inside a drawing that did open ends the whole run
                    // instead.
                    if (!File.Exists(filename) || (ErrorStatus.OK != SetCurrentDb(filename)))
                    {
                        errorEventArgs.Filenames.Add(filename);
                        continue;
                    }
                    try
                    {
                        // The flags decide which entities the index holds; a null index or a
                        // failed pass, a cancel included, returns false at once without raising
                        // OnError for the files listed so far.
                        Dictionary<Type, ObjectIdCollection> curTypeMap = m_dbw.GetEntityTypeIndex(Settings.ExtractFlags);
                        if ((null == curTypeMap) ||
                            (false == DiscoverTypeAndPropertiesInOneDatabase(m_dbw, curTypeMap, bReportProgress)))
                        {
                            return false;
                        }
                        DiscoverUnusedBlocks(m_dbw, Settings.ExtractFlags, bReportProgress);
                    }
                    finally
                    {
                        ClearCurrentDb();
                    }
                }

                // Generic entity types are added after all drawings, so the types found in them
                // keep IsInUse true.
                DiscoverGenericEntities(bReportProgress);

                IDxTypeDescriptor existing = null;
                foreach (IDxTypeDescriptor desc in Settings.SelectedTypesAndProperties)
                {
                    // Previously selected types that none of the drawings has are kept as copies
                    // marked not in use, so the selection is not lost.
                    if (!m_allTypeDescriptors.TryGetValue(desc.GlobalName, out existing))
                    {
                        IDxTypeDescriptor newDesc = desc.CreateCopy();
                        if (null != newDesc)
                        {
                            newDesc.IsInUse = false;
                            m_allTypeDescriptors[newDesc.GlobalName] = newDesc;
                        }
                    }
                }

                UpdateSelectedTypesForBlkTemplate();
                // Raised only when at least one file was listed, after all descriptors are in
                // place.
                RaiseError(errorEventArgs);
                return true;
            }
            catch (Exception exception)
            {
                // The partial descriptors are dropped before the exception goes on to the caller.
                ResetState();
                throw exception;
            }
            finally
            {
                ClearCurrentDb();
            }
        }
		
        /// <summary>
        /// Discovers types and properties in a database that is already open, by wrapping it
        /// instead of opening a file. No progress is reported, OnError is not raised and no file
        /// checks are made; otherwise the steps follow the file-list overload: one database pass,
        /// unused blocks, generic entity types, carried-over selections and the block-template
        /// update.
        /// </summary>
        public bool DiscoverTypesAndProperties(Database db)
        {
            try
            {
                if ((null == db))
                {
                    return false;
                }

                ClearCurrentDb();
                m_dbw = new DatabaseWrapper(db);
                m_cachedBlockData = new Dictionary<ObjectId, List<ExtractedData>>();
                if ((null == m_dbw) || (null == m_cachedBlockData) || (null == Settings))
                {
                    return false;
                }

                DwgSummaryCache.Clear();
                m_allTypeDescriptors = new Dictionary<string, IDxTypeDescriptor>();
                Dictionary<Type, ObjectIdCollection> curTypeMap = m_dbw.GetEntityTypeIndex(Settings.ExtractFlags);
                if ((null == curTypeMap) || 
                    (false == DiscoverTypeAndPropertiesInOneDatabase(m_dbw, curTypeMap, false)))
                {
                    return false;
                }

                DiscoverUnusedBlocks(m_dbw, Settings.ExtractFlags, false);
                DiscoverGenericEntities(false);

                IDxTypeDescriptor existing = null;
                IDxTypeDescriptor descriptor;
                foreach (IDxTypeDescriptor desc in Settings.SelectedTypesAndProperties)
                {
                    descriptor = desc as IDxTypeDescriptor;
                    if (!m_allTypeDescriptors.TryGetValue(descriptor.GlobalName, out existing))
                    {
                        //other wise add the object into the dictionary
                        IDxTypeDescriptor newDesc = descriptor.CreateCopy();
                        if (null != newDesc)
                        {
                            newDesc.IsInUse = false;
                            m_allTypeDescriptors[newDesc.GlobalName] = newDesc;
                        }
                    }
                }

                UpdateSelectedTypesForBlkTemplate();
                return true;
            }
            catch (Exception exception)
            {
                ResetState();
                throw exception;
            }
            finally
            {
                ClearCurrentDb();
            }
        }

        /// <summary>
        /// Fills ExtractedData from every drawing of the settings' list. m_typeMap is rebuilt from
        /// the selected descriptors keyed by GlobalName, the columns are created, and each file is
        /// extracted by ExtractDataFromOneFile and merged row by row. Missing, unreadable and
        /// throwing files are listed and reported once through OnError at the end, while a cancel
        /// returns false without raising it and keeps the rows merged so far. An exception outside
        /// the per-file handling clears ExtractedData and returns false.
        /// </summary>
        public virtual bool ExtractData(string rootdir)
        {
            try
            {
                m_typeMap = new Dictionary<string, IDxTypeDescriptor>();
                if (null == Settings )
                {
                    return false;
                }

                foreach (IDxTypeDescriptor desc in Settings.SelectedTypesAndProperties)
                {
                    // A later descriptor with the same GlobalName replaces an earlier one.
                    m_typeMap[desc.GlobalName] = desc;
                }

                m_extractedData = CreateExtractedDataTable();

                if (null == Settings.DrawingList)
                {
                    return false;
                }

                IEnumerator<FileInfo> fileEnumerator = Settings.DrawingList.GetEnumerator(rootdir);

                bool bReportProgress = HasProgressEventHandler();
                if (bReportProgress)
                {
                    // The files are counted only while m_totalFileNum is not positive, so the
                    // count of the first run with a handler is reused by later runs on this
                    // instance. Counting walks the whole enumerator and then calls Reset, so the
                    // enumerator must support Reset.
                    if (m_totalFileNum <= 0)
                    {
                        m_totalFileNum = 0;
                        while (fileEnumerator.MoveNext())
                        {
                            m_totalFileNum++;
                        }
                        fileEnumerator.Reset();
                    }
                    if (null != m_progressEventArgs)
                    {
                        m_progressEventArgs.TotalFileNum = m_totalFileNum;
                        m_progressEventArgs.CancelExport = false;
                    }
                }


                DwgSummaryCache.Clear();
                DxErrorEventArgs errorEventArgs = new DxErrorEventArgs();
                int nCurFile = 0;
                while (fileEnumerator.MoveNext())
                {
                    string filename = fileEnumerator.Current.FullName;
                    if (bReportProgress)
                    {
                        nCurFile++;
                        m_progressEventArgs.CurFileNum = nCurFile;
                        m_progressEventArgs.FileName = filename;
                        if (!NotifyProgress())
                        {
                            return false;
                        }
                    }
                    // Missing files and files that throw are collected in errorEventArgs and
                    // skipped, then reported through OnError. They do not stop the run.
                    if (!File.Exists(filename))
                    {
                        errorEventArgs.Filenames.Add(filename);
                        continue;
                    }
                    else
                    {
                        try
                        {
                            DataTable data = ExtractDataFromOneFile(filename, rootdir);
                            // A drawing that cannot be read gives no table.
                            if (null == data && null != m_extractedData && !(bReportProgress && m_progressEventArgs.CancelExport))
                            {
                                // After a cancel inside a file CancelExport is still set, so that
                                // file is not listed here; if another file follows, NotifyProgress
                                // at the top of the loop returns false and ends the run.
                                errorEventArgs.Filenames.Add(filename);
                            }
                            if (null != data)
                            {
                                foreach (DataRow row in data.Rows)
                                {
                                    // ImportRow copies the row into m_extractedData, whose columns
                                    // match since the per-file table was cloned from it.
                                    m_extractedData.ImportRow(row);
                                }
                            }
                        }
                        catch (Exception )
                        {
                            errorEventArgs.Filenames.Add(filename);
                        }
                    }
                }

                RaiseError(errorEventArgs);
                return true;
            }
            catch (Runtime.Exception )
            {
                m_extractedData = null;
                return false;
            }
            catch (Exception)
            {
                m_extractedData = null;
                return false;
            }
        }

        /// <summary>
        /// Extracts the drawing of an open database by its file name: the file is read again
        /// through ExtractDataFromOneFile, with its folder as the root for external references. A
        /// null db makes db.Filename throw, which the outer catch turns into false with no data. An
        /// exception while reading the file is caught inside and leaves a table with columns and no
        /// rows, and the method then returns true; OnError is not raised here.
        /// </summary>
        public bool ExtractData(Database db)
        {
            try
            {
                m_typeMap = new Dictionary<string, IDxTypeDescriptor>();
                if ( null != db && null != m_typeMap && null != Settings )
                {
                    foreach (IDxTypeDescriptor desc in Settings.SelectedTypesAndProperties)
                    {
                        m_typeMap[desc.GlobalName] = desc;
                    }
                }

                m_extractedData = CreateExtractedDataTable();

                string filename = db.Filename;
                FileInfo f = new FileInfo(filename);
                string rootdir = null;
                if (null != f)
                {
                    rootdir = f.DirectoryName;
                }
                else
                {
                    rootdir = System.Environment.CurrentDirectory;
                }
                try
                {
                    DataTable data = ExtractDataFromOneFile(filename, rootdir);
                    if (null != data)
                    {
                        foreach (DataRow row in data.Rows)
                        {
                            if (null != m_extractedData)
                            {
                                m_extractedData.ImportRow(row);
                            }
                        }
                    }
                } catch (Exception)
                {
                }
            }
            catch (Exception)
            {
                m_extractedData = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Raised with the drawings that could not be read, once a run over a drawing list has
        /// gone through them all.
        /// </summary>
        public event DxErrorHandler OnError
        {
            add { m_pErrorHandle = (DxErrorHandler)Delegate.Combine(m_pErrorHandle, value); }
            remove { m_pErrorHandle = (DxErrorHandler)Delegate.Remove(m_pErrorHandle, value); }
        }

        /// <summary>
        /// Raised as discovery and extraction go (per file, every 50 objects, and for each
        /// non-uniformly scaled block); a handler cancels by setting CancelExport.
        /// </summary>
        public event DxProgressHandler OnProgress
        {
            add { m_pProgressHandler = (DxProgressHandler)Delegate.Combine(m_pProgressHandler, value); }
            remove { m_pProgressHandler = (DxProgressHandler)Delegate.Remove(m_pProgressHandler, value); }
        }

        /// <summary>
        /// Only the settings are saved; handlers, descriptors and data are not.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes only the settings, under the "settings" key that the serialization
            // constructor reads back; the two names must match.
            info.AddValue("settings", m_settings);
        }

        /// <summary>
        /// Calls the error handlers only when at least one file was listed and someone is
        /// subscribed.
        /// </summary>
        private void RaiseError(DxErrorEventArgs errorEventArgs)
        {
            if ((null != errorEventArgs) && (errorEventArgs.Filenames.Count > 0) && (null != m_pErrorHandle))
            {
                m_pErrorHandle(this, errorEventArgs);
            }
        }

        /// <summary>
        /// The values of an object inside a block (or an array item): as the overload without a
        /// transform gives them, with the points, and the coordinates of points, placed by the
        /// transform of the blocks around it.
        /// </summary>
        private Dictionary<string, object> ExtractPropertyValues(DBObject obj, Matrix3d transform)
        {
            Dictionary<string, object> result = ExtractPropertyValues(obj);
            if (null == result)
            {
                return null;
            }
            IDxTypeDescriptor descriptor = FindBestTypeDescriptor(obj);
            foreach (KeyValuePair<string, IDxPropertyDescriptor> kvp in descriptor.PropertyMap)
            {
                DxPropertyDescriptor dxprop = kvp.Value as DxPropertyDescriptor;
                if (null == dxprop || !result.ContainsKey(dxprop.GlobalName))
                {
                    continue;
                }
                DxSubPropertyDescriptor dxsubprop = dxprop as DxSubPropertyDescriptor;
                // For a sub-property the type checked is that of its base property, so single
                // coordinates of a point are placed here as well.
                Type pointType = (null != dxsubprop) ? dxsubprop.BasePropertyType : dxprop.PropertyType;
                if (typeof(Point3d) != pointType)
                {
                    continue;
                }
                PropertyDescriptor basePd = dxprop.PropertyDescriptor;
                // The raw point is read through the base property descriptor, before any unit
                // scaling, so the factor below is applied once.
                object raw = (null != basePd) ? basePd.GetValue(obj) : null;
                if (!(raw is Point3d))
                {
                    continue;
                }
                // The point is placed in the drawing's units and then scaled: raw (1,0,0) under a
                // transform that moves by (10,0,0), with factor 2, becomes (22,0,0).
                Point3d placed = (transform * (Point3d)raw) * m_unitsFactor;
                object val = placed;
                if (null != dxsubprop)
                {
                    // The coordinate name is the part of the GlobalName after the base name and
                    // one separator character; with base "Position" and a GlobalName of
                    // "Position", a separator and "X", the Point3d property X is read from the
                    // placed point, 22 in the example above. A name with no matching Point3d
                    // property leaves the value from the plain pass.
                    PropertyDescriptor subPd = TypeDescriptor.GetProperties(typeof(Point3d)).Find(dxsubprop.GlobalName.Substring(dxsubprop.BaseGlobalName.Length + 1), false);
                    if (null == subPd)
                    {
                        continue;
                    }
                    val = subPd.GetValue(placed);
                }
                // String columns take the text of the value; other columns get Convert.ChangeType
                // when the runtime type differs.
                Type columnType = m_extractedData.Columns[dxprop.GlobalName].DataType;
                if (columnType == typeof(string))
                {
                    val = val.ToString();
                }
                else if (val.GetType() != columnType)
                {
                    val = Convert.ChangeType(val, columnType);
                }
                result[dxprop.GlobalName] = val;
            }
            return result;
        }

        // ----------------Protected\Public Member Variables ---------------

        public virtual List<IDxTypeDescriptor> DiscoveredTypesAndProperties
        {
            // Returns a new list of the discovered descriptors in the dictionary's enumeration
            // order, or null before any discovery and after ResetState; changing the list leaves
            // the dictionary as it is.
            get
            {
                //for an empty table return null....
                if (null == m_allTypeDescriptors)
                {
                    return null;
                }
                return new List<IDxTypeDescriptor>(m_allTypeDescriptors.Values);
            }
        }

        /// <summary>
        /// Set by the ExtractData methods and null after they fail; the rows of a cancelled run
        /// stay.
        /// </summary>
        public virtual DataTable ExtractedData
        {
            get { return m_extractedData; }
            set { m_extractedData = value; }
        }

        /// <summary>
        /// Replacing the settings changes what later discovery and extraction read; descriptors
        /// already built are kept.
        /// </summary>
        public virtual IDxDrawingDataExtractorSettings Settings
        {
            get { return m_settings; }
            set { m_settings = value; }
        }
        /// <summary>
        /// The transaction of the open drawing, or null when none is open.
        /// </summary>
        ReadOnlyTransaction ReadOnlyTransaction
        {
            get {
                if ( null == m_dbw )
                {
                    return null;
                }
                return m_dbw.ReadOnlyTransaction;
            }
        }

        /// <summary>
        /// The open drawing's wrapper; it exists only from SetCurrentDb, or the Database overload
        /// of discovery, until the next ClearCurrentDb.
        /// </summary>
        DatabaseWrapper CurrentDb
        {
            get { return m_dbw; }
        }

        /// <summary>
        /// The extraction settings whose wizard selection UpdateSelectedTypesForBlkTemplate
        /// extends; null after deserialization until set.
        /// </summary>
        internal IDxExtractionSettings Parent
        {
            get { return m_extractionsettings;  }
            set { m_extractionsettings = value;  }

        }

        private IDxDrawingDataExtractorSettings m_settings;
        private DataTable m_extractedData;
        /// <summary>
        /// Number of files counted for progress; it is filled once and kept between runs.
        /// </summary>
        private int m_totalFileNum;
        [NonSerialized]
        private DatabaseWrapper m_dbw;
        [NonSerialized]
        private Dictionary<string, IDxTypeDescriptor> m_allTypeDescriptors;
        [NonSerialized]
        private Dictionary<string, IDxTypeDescriptor> m_typeMap;
        [NonSerialized]
        private Dictionary<ObjectId, List<ExtractedData>> m_cachedBlockData;
        [NonSerialized]
        private DxProgressEventArgs m_progressEventArgs;
        [NonSerialized]
        private bool m_isHaveSameUnits = true;
        [NonSerialized]
        private double m_unitsFactor = 1.0;

        [NonSerialized]
        private static Dictionary<ReservedStringEnumType, string> m_reservedStringsGlobal = null;
        [NonSerialized]
        private static Dictionary<ReservedStringEnumType, string> m_reservedStringsLocal = null;
        [NonSerialized]
        private IDxExtractionSettings m_extractionsettings;
        /// <summary>
        /// Not written by GetObjectData, so handlers do not survive serialization.
        /// </summary>
        private DxProgressHandler m_pProgressHandler;
        private DxErrorHandler m_pErrorHandle;

        /// <summary>
        /// A snapshot of a database's unit settings with field-by-field comparison; a null database
        /// gives a set with default field values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class UnitSet
        {
            public int Lunits;
            public int Luprec;
            public int Aunits;
            public int Auprec;
            public UnitsValue Insunits;
            public byte LightingUnits;
            public static UnitSet GetUnitSet(Database db)
            {
                if ((null == db))
                {
                    return new UnitSet();
                }
                UnitSet set = new UnitSet();
                if (null == set)
                {
                    return set;
                }
                set.Lunits = db.Lunits;
                set.Luprec = db.Luprec;
                set.Aunits = db.Aunits;
                set.Auprec = db.Auprec;
                set.Insunits = db.Insunits;
                set.LightingUnits = db.LightingUnits;
                return set;
            }
            /// <summary>
            /// False when either side is null; otherwise true only when all six fields match.
            /// </summary>
            public static bool Equal(UnitSet lus, UnitSet rus)
            {
                if (null != lus
                    && null != rus)
                {
                    return (lus.Lunits == rus.Lunits
                            && lus.Luprec == rus.Luprec
                            && lus.Aunits == rus.Aunits
                            && lus.Auprec == rus.Auprec
                            && lus.Insunits == rus.Insunits
                            && lus.LightingUnits == rus.LightingUnits);
                }
                return false;
            }
        }
    };

}

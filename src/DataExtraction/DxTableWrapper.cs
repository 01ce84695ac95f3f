//
// Abstract:
//
//	This a managed wrapper class for the native C++ class 
//	ZcDxTable.
//
using System;

using EvnoTec.ZaldeLix.DatabaseServices;
using System.Collections;
using System.Globalization;
using System.Data;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    /// <summary>
    /// Keeps the data-extraction settings of a Table entity in managed form. These are header
    /// values, a serialized Template and a list of tracked block records, each stored as an Xrecord
    /// in the table's extension dictionary. Create reads the parts in the order header, template,
    /// tracking table, because the tracking format depends on the header version. SaveDxData writes
    /// the parts back, and ClearData removes them.
    /// </summary>
    public class DxTableWrapper
    {

        /// <summary>
        /// Bit flags for SaveDxData and the Write methods. Each Write method acts only when its own
        /// bit is set. dxCalcChecksum makes WriteDxHeader recompute CheckSum before writing.
        /// </summary>
        enum DxTableSaveOptions
        {
            dxSaveHeader = (1 << 0),
            dxSaveTemplate = (1 << 1),
            dxSaveTrackingTable = (1 << 2),
            dxCalcChecksum = (1 << 3),
            dxSaveAll = (dxSaveHeader | dxSaveTemplate | dxSaveTrackingTable | dxCalcChecksum)
        }

        /// <summary>
        /// Bit flags that let Copy and ReadDxData choose which parts of another wrapper to take.
        /// The header bit also carries the stored checksum, since reading never recomputes it.
        /// </summary>
        enum DxTableReadOptions
        {
            dxReadHeader = (1 << 0),
            dxReadTemplate = (1 << 1),
            dxReadTrackingTable = (1 << 2),
            dxReadAll = (dxReadHeader | dxReadTemplate | dxReadTrackingTable)
        }


        /// <summary>
        /// Rebuilds m_blockRecords from a list of entity ids, keeping a block-definition record for
        /// each one rather than the entity itself. An id from db must open as a BlockReference, and
        /// its BlockTableRecord is recorded. Invalid ids and objects that open as null are skipped.
        /// </summary>
        private void ConvertReferencesToRecords(Database db, ArrayList refs)
        {
            // The list is cleared first, so after an exception it holds only the records added
            // before it.
            this.m_blockRecords.Clear();

            try
            {
                using (ReadOnlyTransaction tr = new ReadOnlyTransaction(db))
                {

                    foreach (ObjectId referenceId in refs)
                    {
                        if (DxUtil.IsValidObjectId(referenceId))
                        {
                            XrefObjectId xId = default(XrefObjectId);

                            // An id whose Database differs from db is not opened in this
                            // transaction. It is stored as the block record returned by
                            // DxUtil.GetOwnerXrefBtrId, together with the id's handle.
                            if (referenceId.Database != db)
                            {
                                XrefObjectId id = new XrefObjectId(DxUtil.GetOwnerXrefBtrId(referenceId, db), referenceId.Handle);
                                xId = id;
                            }
                            else
                            {
                                // The direct cast throws if the object is not a BlockReference.
                                // That exception reaches the general catch below, which ends the
                                // conversion with the list partly filled.
                                BlockReference br = (BlockReference)tr.GetObject(referenceId);

                                if (null == br)
                                    continue;

                                {
                                    XrefObjectId id = new XrefObjectId(br.BlockTableRecord);
                                    xId = id;
                                }
                            }

                            this.m_blockRecords.Add(xId);


                        }
                    }
                }
            }
            catch (Runtime.Exception Ex)
            {
                // Host runtime exceptions go back to the caller. Any other exception ends the
                // method quietly.
                throw Ex;
            }
            catch (Exception)
            {
                return;
            }

        }





        /// <summary>
        /// Takes the table id, plus the parts of dxTable selected by opts. Template is assigned
        /// through its property, whose setter rebuilds m_blockRecords from the template's tracking
        /// table. When dxReadTrackingTable is also set, that rebuilt list is then replaced by
        /// dxTable's own list.
        /// </summary>
        private void Copy(DxTableWrapper dxTable, DxTableReadOptions opts)
        {
            this.Table = dxTable.Table;

            if ((opts & DxTableReadOptions.dxReadHeader) != 0)
            {
                this.Version = dxTable.Version;
                this.Title = dxTable.Title;
                this.CheckSum = dxTable.CheckSum;
                this.IsNotificationActive = dxTable.IsNotificationActive;
                this.IsNotificationEnabled = dxTable.IsNotificationEnabled;
                this.IsDirty = dxTable.IsDirty;
                this.AutoUpdate = dxTable.AutoUpdate;
                this.DwgFingerprintGuid = dxTable.DwgFingerprintGuid;
            }

            if ((opts & DxTableReadOptions.dxReadTemplate) != 0)
                this.Template = dxTable.Template;

            if ((opts & DxTableReadOptions.dxReadTrackingTable) != 0)
                this.m_blockRecords = dxTable.m_blockRecords;
        }





        private void Copy(DxTableWrapper dxTable)
        {
            Copy(dxTable, DxTableReadOptions.dxReadAll);
        }



        /// <summary>
        /// Collects ResolveObjectId() for each stored record and drops results that
        /// DxUtil.IsValidObjectId rejects. The returned collection can therefore be shorter than
        /// m_blockRecords.
        /// </summary>
        private ObjectIdCollection GetBlockRecordIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();

            foreach (object obj2 in this.m_blockRecords)
            {
                ObjectId blockRecordId;

                XrefObjectId id = (XrefObjectId)obj2;

                ObjectId objectId = id.ResolveObjectId();

                blockRecordId = objectId;
                if (DxUtil.IsValidObjectId(objectId))
                {
                    ids.Add(blockRecordId);
                }
            }

            return ids;
        }


        private static uint GetCheckSum(Table table)
        {
            return 0;
        }


        /// <summary>
        /// Returns 0 for an id that DxUtil.IsValidObjectId rejects. Otherwise it opens the table
        /// read-only in the working database and delegates to the Table overload, disposing the
        /// table first and then the transaction.
        /// </summary>
        private static uint GetCheckSum(ObjectId tableId)
        {
            if (!DxUtil.IsValidObjectId(tableId))
            {
                return 0;
            }

            ReadOnlyTransaction tr = null;

            try
            {
                tr = new ReadOnlyTransaction(HostApplicationServices.WorkingDatabase);
                Table table = null;
                try
                {
                    table = (Table)tr.GetObject(tableId);
                    return GetCheckSum(table);
                }
                finally
                {
                    if (null != table)
                        table.Dispose();
                }
            }
            finally
            {
                if (null != tr)
                    tr.Dispose();
            }
        }



        /// <summary>
        /// Works like GetBlockRecordIds, but takes each record's ObjectId property as stored and
        /// never calls ResolveObjectId.
        /// </summary>
        private ObjectIdCollection GetLocalBlockRecordIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();

            foreach (object obj2 in this.m_blockRecords)
            {
                ObjectId brId;

                XrefObjectId id = (XrefObjectId)obj2;
                ObjectId objectId = id.ObjectId;
                brId = objectId;
                if (DxUtil.IsValidObjectId(objectId))
                {
                    ids.Add(brId);
                }
            }

            return ids;
        }



        /// <summary>
        /// Returns true as soon as one xref record's block record opens as null, or is from an
        /// external reference and is unresolved or unloaded. Records whose IsXref is false, and
        /// xref records with invalid ids, are not checked. An empty list gives false.
        /// </summary>
        private bool HasUnresolvedXrefs()
        {
            ReadOnlyTransaction tr = null;

            try
            {
                tr = new ReadOnlyTransaction(HostApplicationServices.WorkingDatabase);

                foreach (object obj2 in this.m_blockRecords)
                {
                    XrefObjectId id = (XrefObjectId)obj2;

                    if (id.IsXref)
                    {
                        ObjectId blockRecordId = id.ObjectId;
                        if (DxUtil.IsValidObjectId(blockRecordId))
                        {
                            BlockTableRecord btr = (BlockTableRecord)tr.GetObject(blockRecordId);

                            if (null == btr)
                                return true;

                            if (btr.IsFromExternalReference)
                            {
                                if ((!btr.IsResolved) || btr.IsUnloaded)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                if (null != tr)
                    tr.Dispose();
            }

            return false;
        }




        /// <summary>
        /// Re-reads this table's stored data by building a fresh wrapper through Create and copying
        /// the parts chosen by opts. It returns false when Table is invalid or Create returns null,
        /// for example when the header or template entry is missing or malformed; this object is
        /// then left unchanged.
        /// </summary>
        private bool ReadDxData(DxTableReadOptions opts)
        {
            if (!DxUtil.IsValidObjectId(this.Table))
            {
                return false;
            }

            DxTableWrapper t = DxTableWrapper.Create(this.Table);

            if (null == t)
            {
                return false;
            }
            else
            {
                Copy(t, opts);
                return true;
            }
        }




        private bool ReadDxData()
        {
            return ReadDxData(DxTableReadOptions.dxReadAll);
           
        }




        /// <summary>
        /// Parses the header Xrecord, whose layout grows with the stored version. Value 0 is an
        /// Int16 version, 1 is Text title, 2 is Bool notification enabled, 3 is Bool dirty, and 4
        /// is Int32 checksum. From version 4, values 5 and 6 are Bool notification active and Bool
        /// auto update. From version 6, value 7 is the Text fingerprint. Example: a version-5
        /// record with 7 values passes, while a version-6 record with 7 values returns false.
        /// </summary>
        private bool ReadDxHeader(Xrecord rec)
        {
            if (null == rec)
            {
                return false;
            }

            TypedValue[] vals = rec.Data.AsArray();

            if ((vals.Length >= 5) &&
                 (vals[0].TypeCode == (int)DxfCode.Int16) &&
                 (vals[1].TypeCode == (int)DxfCode.Text) &&
                 (vals[2].TypeCode == (int)DxfCode.Bool) &&
                 (vals[3].TypeCode == (int)DxfCode.Bool) &&
                 (vals[4].TypeCode == (int)DxfCode.Int32))
            {
                CultureInfo invariantCultureData = CultureInfo.InvariantCulture;

                // These five fields are assigned before the version-dependent checks. A false
                // result can therefore still leave Version, Title, IsNotificationEnabled, IsDirty
                // and CheckSum changed.
                this.Version = Convert.ToInt16(vals[0].Value, invariantCultureData);
                this.Title = vals[1].Value.ToString();
                this.IsNotificationEnabled = Convert.ToBoolean(vals[2].Value, invariantCultureData);
                this.IsDirty = Convert.ToBoolean(vals[3].Value, invariantCultureData);
                // The checksum sits in an Int32 slot, as written by WriteDxHeader, and is cast
                // back to uint here.
                this.CheckSum = (uint)Convert.ToInt32(vals[4].Value, invariantCultureData);

                if (this.Version >= 4)
                {
                    if ((vals.Length >= 7) &&
                         (vals[5].TypeCode == (int)DxfCode.Bool) &&
                         (vals[6].TypeCode == (int)DxfCode.Bool))
                    {
                        this.IsNotificationActive = Convert.ToBoolean(vals[5].Value, invariantCultureData);
                        this.AutoUpdate = Convert.ToBoolean(vals[6].Value, invariantCultureData);
                        if (this.Version >= 6)
                        {
                            if ((vals.Length >= 8) &&
                                (vals[7].TypeCode == (int)DxfCode.Text))
                            {
                                this.DwgFingerprintGuid = vals[7].Value.ToString();
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;

        }





        /// <summary>
        /// Rebuilds the template from its Xrecord. Value 0 is the Int32 total byte count, every
        /// later value must be a byte array, and the chunk lengths must add up to that count.
        /// Example: a count of 300 with chunks of 127, 127 and 46 bytes is joined into one 300-byte
        /// buffer; a count of 299 with the same chunks returns false.
        /// </summary>
        private bool ReadDxTemplate(Xrecord rec)
        {
            if (null == rec)
            {
                return false;
            }

            TypedValue[] vals = rec.Data.AsArray();

            // At least one chunk must follow the count.
            if (vals.Length <= 1)
                return false;

            if (vals[0].TypeCode != (int)DxfCode.Int32)
                return false;

            int dataSize = Convert.ToInt32(vals[0].Value, CultureInfo.InvariantCulture);
            // A negative count fails here, before any buffer is allocated.
            if (dataSize < 0)
                return false;

            // the stored size has to match the total length of the binary chunks
            long chunkTotal = 0;
            for (int i = 1; i < vals.Length; i++)
            {
                byte[] chunk = vals[i].Value as byte[];
                if (null == chunk)
                    return false;
                chunkTotal += chunk.Length;
            }

            if (chunkTotal != dataSize)
                return false;

            // The result goes into m_template directly, not through the Template setter. So
            // m_blockRecords is not rebuilt here, and the tracking list is left for
            // ReadDxTrackingTable.
            byte[] dataBuffer = new byte[dataSize];

            int j = 0;
            // The first pass already proved that every value is a byte array and that the lengths
            // add up to dataSize. This pass can therefore cast directly, and CopyTo stays inside
            // dataBuffer.
            for (int i = 1; i < vals.Length; i++)
            {
                byte[] tmp = (byte[])vals[i].Value;
                tmp.CopyTo(dataBuffer, j);
                j = j + tmp.Length;
            }

            // now rebuild the templates
            this.m_template = Template.FromByteArray(dataBuffer);
            return true;
        }





        /// <summary>
        /// Loads m_blockRecords from the tracking Xrecord in one of three formats, chosen by
        /// Version, so ReadDxHeader must run first. Below version 5, handle strings are resolved in
        /// the working database and passed through ConvertReferencesToRecords. Versions 5 and 6
        /// hold soft-pointer ids, kept as XrefObjectIds when valid. Version 7 and above hold a
        /// sequence of serialized XrefObjectIds.
        /// </summary>
        private bool ReadDxTrackingTable(Xrecord rec)
        {
            if (null == rec)
            {
                return false;
            }

            // The list is cleared before the null-data check, so a false return leaves it empty.
            this.m_blockRecords.Clear();

            ResultBuffer dataBuf = rec.Data;

            if (null == dataBuf)
            {
                return false;
            }

            if (this.Version < 5)
            {
                Database db = HostApplicationServices.WorkingDatabase;

                if (null == db)
                {
                    return false;
                }

                ArrayList ids = new ArrayList();

                foreach (TypedValue val in rec.Data)
                {
                    if (val.TypeCode == (int)DxfCode.Handle)
                    {
                        ObjectId referenceId = DxUtil.StringToObjectId(db, val.Value.ToString());
                        ids.Add(referenceId);
                    }
                }
                // In this old format the handles name block references, so they are turned into
                // block-definition records here.
                ConvertReferencesToRecords(db, ids);
            }
            else if (this.Version >= 7)
            {
                if (null != dataBuf)
                {
                    ResultBuffer restBuf;
                    // Each XrefObjectId.Deserialize call consumes one record from the front of the
                    // buffer and hands back the rest. The loop ends when no remainder comes back.
                    // Every deserialized id is added as returned, without a validity check.
                    do
                    {
                        restBuf = null;

                        // extract the next XrefObjectId & rest of the result buffer,
                        // then add the XrefObjectId to the list 
                        XrefObjectId id = XrefObjectId.Deserialize(dataBuf, out restBuf);

                        dataBuf = restBuf;
                        this.m_blockRecords.Add(id);

                    } while (null != dataBuf);
                }
            }
            else
            {
                foreach (TypedValue val in rec.Data)
                {
                    // Values with other type codes are ignored, and invalid soft pointers are
                    // dropped.
                    if (val.TypeCode == (int)DxfCode.SoftPointerId)
                    {
                        ObjectId objId = (ObjectId)val.Value;
                        if (DxUtil.IsValidObjectId(objId))
                        {
                            XrefObjectId id = new XrefObjectId(objId);
                            this.m_blockRecords.Add(id);
                        }
                    }
                }
            }

            return true;
        }




        /// <summary>
        /// Reads the handle text from the first space-separated token of the AcDxHandleData column.
        /// Rows whose first token is empty are skipped, and handles that do not map to a valid
        /// object in the working database are dropped.
        /// </summary>
        private void ReadObjectIdsFromTrackingTable()
        {
            // Clearing comes first, so a template without a tracking table, or a missing working
            // database, leaves the list empty.
            this.m_blockRecords.Clear();

            // Update the block record ids using the tracking table of the template.
            DataTable dt = this.Template.ExtractSettings.TrackingTable;

            if (null != dt)
            {
                Database db = HostApplicationServices.WorkingDatabase;
                if (null != db)
                {
                    ArrayList ids = new ArrayList();
                    foreach (DataRow row in dt.Rows)
                    {
                        // Need to convert from string to ObjectId first
                        //
                        char[] charSeparators = new char[] { ' ' };
                        // Split always returns at least one element, so result[0] exists even for
                        // an empty cell.
                        String[] result = row["AcDxHandleData"].ToString().Split(charSeparators);

                        // ignore null strings
                        if (0 != result[0].Length)
                        {
                            ObjectId referenceId = DxUtil.StringToObjectId(db, result[0]);
                            if (DxUtil.IsValidObjectId(referenceId))
                            {
                                ids.Add(referenceId);
                            }
                        }
                    }
                    // These handles also name block references, so they go through the same
                    // conversion to block-definition records.
                    ConvertReferencesToRecords(db, ids);
                }
            }
        }



        /// <summary>
        /// Writes the parts selected by opts into the table's extension dictionary in a single
        /// transaction. When the header entry already exists, each selected part is overwritten in
        /// place; otherwise every entry is created from scratch and opts is ignored. Returns false
        /// for an invalid table id, for no header, template or tracking bit, or on non-runtime
        /// exceptions. Host runtime exceptions are rethrown.
        /// </summary>
        private bool SaveDxData(DxTableSaveOptions opts)
        {
            Exception ex = null;

            DBDictionary extDict = null;

            Transaction tr = null;
            Table dxTable = null;
            Xrecord rec = null;

            if (DxUtil.IsValidObjectId(this.m_tableId))
            {

                // dxCalcChecksum alone counts as nothing to save.
                if ((opts & (DxTableSaveOptions.dxSaveHeader |
                              DxTableSaveOptions.dxSaveTemplate |
                              DxTableSaveOptions.dxSaveTrackingTable)) == 0)
                {
                    return false;
                }

                // An older stored version forces all three parts to be written, each in the
                // current layout. The reassigned flags leave out dxCalcChecksum, so on this path
                // the checksum is not recomputed.
                if (this.Version < m_nCurrentVersion)
                {
                    opts = (DxTableSaveOptions.dxSaveHeader |
                             DxTableSaveOptions.dxSaveTemplate |
                             DxTableSaveOptions.dxSaveTrackingTable);
                }

                
                
                try
                {
                    TransactionManager tm = HostApplicationServices.WorkingDatabase.TransactionManager;
                    tr = null;

                    try
                    {
                        tr = tm.StartTransaction();
                        dxTable = (Table)tm.GetObject(this.m_tableId, OpenMode.ForRead, false, true);

                        // Do we need to make a new extension dictionary?
                        //
                        if (dxTable.ExtensionDictionary.IsNull)
                        {
                            // The table stays open for read and is upgraded only long enough to
                            // create the dictionary.
                            dxTable.UpgradeOpen();
                            dxTable.CreateExtensionDictionary();
                            dxTable.DowngradeOpen();
                        }

                        extDict = (DBDictionary)tm.GetObject(dxTable.ExtensionDictionary, OpenMode.ForRead);

                        // Just update the append or modify as necessary if dict entries already exist
                        // Else we'll create the entries and fill them in
                        //
                        if (extDict.Contains(DxTableWrapper.m_sDictHeaderName))
                        {
                            // Update header data if requested
                            //
                            if ((opts & DxTableSaveOptions.dxSaveHeader) != 0)
                            {
                                ObjectId xId = extDict.GetAt(DxTableWrapper.m_sDictHeaderName);

                                Xrecord rec2 = null;

                                try
                                {
                                    rec2 = (Xrecord)tr.GetObject(xId, OpenMode.ForWrite);
                                    WriteDxHeader(rec2, opts);
                                }
                                finally
                                {
                                    if (null != rec2)
                                        rec2.Dispose();
                                }
                            }

                            // Update template data if requested
                            //
                            if ((opts & DxTableSaveOptions.dxSaveTemplate) != 0)
                            {
                                ObjectId xId = extDict.GetAt(DxTableWrapper.m_sDictTemplateName);

                                Xrecord rec2 = null;

                                try
                                {
                                    rec2 = (Xrecord)tr.GetObject(xId, OpenMode.ForWrite);
                                    WriteDxTemplate(rec2, opts);
                                }
                                finally
                                {
                                    if (null != rec2)
                                        rec2.Dispose();
                                }
                            }

                            // Update the tracking table
                            //
                            if ((opts & DxTableSaveOptions.dxSaveTrackingTable) != 0 
                                && this.Template.ExtractSettings.TrackingTable != null)
                            {
                                ObjectId xId = new ObjectId();

                                // The tracking list is rebuilt from the template's tracking table
                                // before writing. The saved records therefore follow the current
                                // template rather than what was loaded.
                                this.ReadObjectIdsFromTrackingTable();

                                if (extDict.Contains(DxTableWrapper.m_sDictTrackingTableName))
                                {
                                    xId = extDict.GetAt(DxTableWrapper.m_sDictTrackingTableName);
                                    Xrecord rec2 = null;

                                    try
                                    {
                                        rec2 = (Xrecord)tr.GetObject(xId, OpenMode.ForWrite);
                                        // If no record serializes, the existing entry is removed
                                        // rather than left holding its old data.
                                        if (!WriteDxTrackingTable(rec2, opts))
                                        {
                                            extDict.UpgradeOpen();
                                            ObjectId objId = extDict.Remove(DxTableWrapper.m_sDictTrackingTableName);
                                            extDict.DowngradeOpen();
                                        }
                                        // This path commits and returns at once, skipping the
                                        // commit at the end of the try block. The finally blocks
                                        // still dispose rec2 and the transaction.
                                        tr.Commit();
                                        return true;
                                    }
                                    finally
                                    {
                                        if (null != rec2)
                                            rec2.Dispose();
                                    }
                                }

                                // With no existing tracking entry, a new Xrecord is added to the
                                // dictionary only when WriteDxTrackingTable gives it data.
                                rec = new Xrecord();

                                if (WriteDxTrackingTable(rec, opts))
                                {
                                    extDict.UpgradeOpen();
                                    xId = extDict.SetAt(DxTableWrapper.m_sDictTrackingTableName, rec);
                                    tr.AddNewlyCreatedDBObject(rec, true);
                                    extDict.DowngradeOpen();
                                }
                            }
                        }
                        else
                        {
                            // New table, so just fill out all the dictionary entries
                            //
                            extDict.UpgradeOpen();
                            // Header and template are written with dxSaveAll, so the checksum is
                            // computed and both entries are always created. The tracking entry is
                            // added only when the template has a tracking table and at least one
                            // record serializes.
                            rec = new Xrecord();
                            WriteDxHeader(rec, DxTableSaveOptions.dxSaveAll);
                            ObjectId xId = extDict.SetAt(DxTableWrapper.m_sDictHeaderName, rec);
                            tr.AddNewlyCreatedDBObject(rec, true);


                            rec = new Xrecord();
                            WriteDxTemplate(rec, DxTableSaveOptions.dxSaveAll);
                            xId = extDict.SetAt(DxTableWrapper.m_sDictTemplateName, rec);
                            tr.AddNewlyCreatedDBObject(rec, true);

                            // Tracking table
                            if (this.Template.ExtractSettings.TrackingTable != null)
                            {
                                rec = new Xrecord();

                                if (WriteDxTrackingTable(rec, DxTableSaveOptions.dxSaveAll))
                                {
                                    xId = extDict.SetAt(DxTableWrapper.m_sDictTrackingTableName, rec);
                                    tr.AddNewlyCreatedDBObject(rec, true);
                                }
                            }
                            extDict.DowngradeOpen();
                        }
                        tr.Commit();
                        return true;
                    }
                    finally
                    {
                        if (null != tr)
                            tr.Dispose();
                    }
                }
                catch (Runtime.Exception eEx)
                {
                    ex = eEx;
                    throw ex;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return false;
        }




        private bool SaveDxData()
        {
            return SaveDxData(DxTableSaveOptions.dxSaveAll);
        }




        /// <summary>
        /// Writes the header in the eight-value layout, tagged with m_nCurrentVersion rather than
        /// this object's Version. Afterwards it raises Version to m_nCurrentVersion if it was
        /// lower, so later reads and saves treat the object as current.
        /// </summary>
        private void WriteDxHeader(Xrecord rec, DxTableSaveOptions opts)
        {
            if ((opts & DxTableSaveOptions.dxSaveHeader) != 0)
            {
                if ((opts & DxTableSaveOptions.dxCalcChecksum) != 0)
                {
                    // GetCheckSum(ObjectId) opens its own read-only transaction on the working
                    // database.
                    this.CheckSum = GetCheckSum(this.m_tableId);
                }

                // Add the DwgFingerprintGuid when writing this table.  Usually, we only
                // do this for new tables, but sometimes we call this routine to write
                // for existing tables too

                if (this.DwgFingerprintGuid.Length == 0)
                {
                    // An empty fingerprint is taken from the table's own database before writing.
                    // IsDxTable later compares the stored value with the database the table is
                    // read from.
                    ObjectId tableId = this.Table;

                    this.DwgFingerprintGuid = tableId.Database.FingerprintGuid;
                }

                TypedValue[] vals = new TypedValue[8];

                vals[0] = new TypedValue((int)DxfCode.Int16, (int)DxTableWrapper.m_nCurrentVersion);
                vals[1] = new TypedValue((int)DxfCode.Text, this.Title);
                vals[2] = new TypedValue((int)DxfCode.Bool, this.IsNotificationEnabled);
                vals[3] = new TypedValue((int)DxfCode.Bool, this.IsDirty);
                // CheckSum is a uint stored in an Int32 slot, and ReadDxHeader casts it back.
                vals[4] = new TypedValue((int)DxfCode.Int32, this.CheckSum);
                vals[5] = new TypedValue((int)DxfCode.Bool, this.IsNotificationActive);
                vals[6] = new TypedValue((int)DxfCode.Bool, this.AutoUpdate);
                vals[7] = new TypedValue((int)DxfCode.Text, this.DwgFingerprintGuid);
                rec.Data = new ResultBuffer(vals);

                if (this.Version < DxTableWrapper.m_nCurrentVersion)
                {
                    this.Version = DxTableWrapper.m_nCurrentVersion;
                }
            }
        }





        /// <summary>
        /// Stores the serialized template as a leading Int32 total length, followed by binary
        /// chunks of at most 127 bytes each, which is the layout ReadDxTemplate checks. Example:
        /// 300 bytes give a count of 300, then chunks of 127, 127 and 46 bytes.
        /// </summary>
        private void WriteDxTemplate(Xrecord rec, DxTableSaveOptions opts)
        {
            if ((opts & DxTableSaveOptions.dxSaveTemplate) != 0)
            {
                int maxChunkSize = 127;

                ArrayList vals = new ArrayList();

                // First split the template into chunks no greater than the maximum allowed chunksize.
                // Each chunk will be written as binary chunk data (310).
                // The first entry of the arraylist holds the total size of the data.

                byte[] templateBytes = this.Template.ToByteArray();
                TypedValue val = new TypedValue((int)DxfCode.Int32, templateBytes.Length);
                vals.Add(val);

                int offset = 0;
                while (offset < templateBytes.Length)
                {
                    // Math.Min shortens only the final chunk.
                    int size = Math.Min(maxChunkSize, templateBytes.Length - offset);
                    byte[] dataBuffer = new byte[size];
                    Array.Copy(templateBytes, offset, dataBuffer, 0, size);

                    val = new TypedValue((int)DxfCode.BinaryChunk, dataBuffer);
                    vals.Add(val);

                    offset += size;
                }

                rec.Data = new ResultBuffer((TypedValue[])vals.ToArray(typeof(TypedValue)));
            }
        }




        /// <summary>
        /// Concatenates the serialized form of each record whose ResolveObjectId() is valid. It
        /// sets rec.Data and returns true only when at least one value was added. Otherwise rec is
        /// untouched, and callers treat false as "no tracking entry".
        /// </summary>
        private bool WriteDxTrackingTable(Xrecord rec, DxTableSaveOptions opts)
        {
            if ((opts & DxTableSaveOptions.dxSaveTrackingTable) != 0)
            {
                ResultBuffer trackingTableBuffer = new ResultBuffer();

                bool bData = false;

                foreach (object obj2 in this.m_blockRecords)
                {
                    XrefObjectId id = (XrefObjectId)obj2;

                    if (DxUtil.IsValidObjectId(id.ResolveObjectId()))
                    {
                        // A null Serialize result adds nothing.
                        ResultBuffer buf = id.Serialize();

                        if (null != buf)
                        {
                            foreach (TypedValue val in buf)
                            {
                                bData = true;

                                trackingTableBuffer.Add(val);
                            }
                        }
                    }
                }

                if (bData)
                {
                    rec.Data = trackingTableBuffer;
                    return true;
                }
                return false;
            }
            return false;
        }


        /// <summary>
        /// The constructor replaces this initializer with m_nCurrentVersion.
        /// </summary>
        int m_nVersion = 7;


        /// <summary>
        /// Starts with an empty template and an empty tracking list, notification active, auto
        /// update on and an empty fingerprint, which WriteDxHeader fills in on the first save.
        /// Title stays null, the remaining flags stay false and CheckSum stays 0.
        /// </summary>
        protected DxTableWrapper(ObjectId tableId)
        {
            this.m_template = new Template();
            this.m_blockRecords = new SetCollection();
            this.m_bNotificationActive = true;
            this.m_bAutoUpdate = true;
            this.m_strDwgFingerprintGuid = "";
            this.m_nVersion = DxTableWrapper.m_nCurrentVersion;
            this.m_tableId = tableId;
        }

        /// <summary>
        /// Removes whichever of the header, template and tracking entries exist, leaving the
        /// extension dictionary itself. Returns false for a null, invalid or erased table id, a
        /// missing database or extension dictionary, or a non-runtime exception. Host runtime
        /// exceptions are rethrown.
        /// </summary>
        public bool ClearData()
        {
            Exception ex = null;

            if (this.m_tableId.IsNull || (!this.m_tableId.IsValid) || this.m_tableId.IsEffectivelyErased || this.m_tableId.IsErased)
            {
                return false;
            }
            try
            {
                Database db = this.m_tableId.Database;

                if (null == db)
                    return false;

                TransactionManager tm = db.TransactionManager;
                Transaction tr = null;

                try
                {
                    tr = tm.StartTransaction();
                    Table dxTable = (Table)tm.GetObject(this.m_tableId, OpenMode.ForWrite, false, true);

                    if (dxTable.ExtensionDictionary.IsNull)
                    {
                        // This returns before Commit, and the finally block still disposes the
                        // transaction.
                        return false;
                    }

                    DBDictionary extDict = null;

                    try
                    {
                        extDict = (DBDictionary)tm.GetObject(dxTable.ExtensionDictionary, OpenMode.ForWrite);

                        if (extDict.Contains(DxTableWrapper.m_sDictHeaderName))
                        {
                            ObjectId objId = extDict.Remove(DxTableWrapper.m_sDictHeaderName);
                        }

                        if (extDict.Contains(DxTableWrapper.m_sDictTemplateName))
                        {
                            ObjectId objId = extDict.Remove(DxTableWrapper.m_sDictTemplateName);
                        }

                        if (extDict.Contains(DxTableWrapper.m_sDictTrackingTableName))
                        {
                            ObjectId objId = extDict.Remove(DxTableWrapper.m_sDictTrackingTableName);
                        }
                    }
                    finally
                    {
                        if (null != extDict)
                            extDict.Dispose();
                    }
                    tr.Commit();
                    return true;
                }
                finally
                {
                    if (null != tr)
                        tr.Dispose();
                }
            }
            catch (Runtime.Exception eEx)
            {
                ex = eEx;
                throw ex;
            }
            catch (Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// Reads the stored data of table into a new wrapper. A table with no extension dictionary
        /// yields a wrapper with default values, not null. Null means the header or template entry
        /// is missing, a present entry fails to parse, or a non-runtime exception occurred. The
        /// tracking entry is optional.
        /// </summary>
        public static DxTableWrapper Create(Table table)
        {
            Exception ex = null;

            DxTableWrapper ti = new DxTableWrapper(table.ObjectId);

            if (table.ExtensionDictionary.IsNull)
            {
                return ti;
            }

            try
            {

                ReadOnlyTransaction tr = null;

                try
                {
                    // The transaction uses the working database, not table.Database.
                    tr = new ReadOnlyTransaction(HostApplicationServices.WorkingDatabase);

                    DBDictionary extDict = (DBDictionary)tr.GetObject(table.ExtensionDictionary);

                    if (null == extDict)
                    {
                        return null;
                    }

                    // Check for existence of the primary names of the dictionary entries before doing anything
                    //
                    if (extDict.Contains(DxTableWrapper.m_sDictHeaderName) &&
                        extDict.Contains(DxTableWrapper.m_sDictTemplateName))
                    {

                        ObjectId headerId = extDict.GetAt(DxTableWrapper.m_sDictHeaderName);

                        Xrecord rec = (Xrecord)tr.GetObject(headerId);
                        // The header must be read first, because ReadDxTrackingTable picks its
                        // format from the Version set here.
                        if (!ti.ReadDxHeader(rec))
                        {
                            return null;
                        }

                        ObjectId objId = extDict.GetAt(DxTableWrapper.m_sDictTemplateName);
                        rec = (Xrecord)tr.GetObject(objId);


                        if (!ti.ReadDxTemplate(rec))
                        {
                            return null;
                        }

                        if (extDict.Contains(DxTableWrapper.m_sDictTrackingTableName))
                        {
                            objId = extDict.GetAt(DxTableWrapper.m_sDictTrackingTableName);
                            rec = (Xrecord)tr.GetObject(objId);

                            if (!ti.ReadDxTrackingTable(rec))
                            {
                                return null;
                            }
                        }
                        return ti;
                    }
                    return null;
                }
                finally
                {
                    if (null != tr)
                        tr.Dispose();
                }
            }
            catch (Runtime.Exception eEx)
            {
                ex = eEx;
                throw ex;
            }
            catch (Exception)
            {
            }

            return null;

        }




        /// <summary>
        /// Returns null for an invalid id. Otherwise it opens the table read-only in the working
        /// database and delegates to Create(Table), disposing the table before the transaction.
        /// </summary>
        public static DxTableWrapper Create(ObjectId id)
        {
            if (!DxUtil.IsValidObjectId(id))
            {
                return null;
            }

            ReadOnlyTransaction tr = null;
            DxTableWrapper dxt = null;

            try
            {
                tr = new ReadOnlyTransaction(HostApplicationServices.WorkingDatabase);
                Table table = null;
                try
                {
                    table = (Table)tr.GetObject(id);
                    dxt = Create(table);
                }
                finally
                {
                    if (null != table)
                        table.Dispose();
                }

            }
            finally
            {
                if (null != tr)
                    tr.Dispose();
            }

            return dxt;
        }




        /// <summary>
        /// Accepts a table whose extension dictionary has header and template entries and whose
        /// header parses; the template itself is not read. Unlike Create, this method does not
        /// catch non-runtime exceptions.
        /// </summary>
        public static bool IsDxTable(Table table)
        {
            Exception ex = null;

            if (!DxUtil.IsValidObjectId(table.ExtensionDictionary))
            {
                return false;
            }

            try
            {
                ReadOnlyTransaction tr = null;

                try
                {
                    tr = new ReadOnlyTransaction(table.Database);

                    DBDictionary extDict = (DBDictionary)tr.GetObject(table.ExtensionDictionary);

                    if (null == extDict)
                    {
                        return false;
                    }

                    // Check for existence of the primary names of the dictionary entries before doing anything
                    //
                    if (extDict.Contains(DxTableWrapper.m_sDictHeaderName) &&
                      extDict.Contains(DxTableWrapper.m_sDictTemplateName))
                    {


                        DxTableWrapper ti = new DxTableWrapper(table.ObjectId);
                        ObjectId headerId = extDict.GetAt(DxTableWrapper.m_sDictHeaderName);

                        Xrecord rec = (Xrecord)tr.GetObject(headerId);

                        if (!ti.ReadDxHeader(rec))
                        {
                            return false;
                        }

                        // A table is rejected when notification is enabled and the stored,
                        // non-empty fingerprint differs from its database's FingerprintGuid.
                        // Example: stored A, database B, notification enabled gives false; the
                        // same mismatch with notification disabled gives true.
                        if (ti.IsNotificationEnabled &&
                             ti.DwgFingerprintGuid.Length != 0 &&
                                 ti.DwgFingerprintGuid != table.Database.FingerprintGuid)
                        {
                            return false;
                        }

                        return true;
                    }
                    return false;
                }
                finally
                {
                    if (null != tr)
                        tr.Dispose();
                }
            }
            catch (Runtime.Exception eEx)
            {
                ex = eEx;
                throw ex;
            }
        }





        /// <summary>
        /// Opens the table read-only in the working database and applies IsDxTable(Table). Returns
        /// false for an invalid id or a table that opens as null.
        /// </summary>
        public static bool IsDxTable(ObjectId tableId)
        {
            if (DxUtil.IsValidObjectId(tableId))
            {
                ReadOnlyTransaction tr = null;

                try
                {
                    tr = new ReadOnlyTransaction(HostApplicationServices.WorkingDatabase);

                    Table table = null;
                    try
                    {
                        table = (Table)tr.GetObject(tableId);
                        if (null == table)
                        {
                            return false;
                        }

                        return DxTableWrapper.IsDxTable(table);
                    }
                    finally
                    {
                        if (null != table)
                            table.Dispose();
                    }
                }
                finally
                {
                    if (null != tr)
                        tr.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Setting a template also rebuilds m_blockRecords from its tracking table and discards the
        /// previous list.
        /// </summary>
        public Template Template
        {
            get
            {
                return this.m_template;
            }

            set
            {
                this.m_template = value;
                this.ReadObjectIdsFromTrackingTable();
            }
        }


        /// <summary>
        /// The setter changes only the id. Loaded data stays as it is until ReadDxData runs or a
        /// new wrapper is created.
        /// </summary>
        public ObjectId Table
        {
            get {
                return this.m_tableId;
            }
            set { 
                this.m_tableId = value;
            }
        }


        /// <summary>
        /// Stored format version. ReadDxHeader sets it from the record, it picks the tracking-table
        /// format, and SaveDxData compares it with m_nCurrentVersion.
        /// </summary>
        int Version
        {
            get {
                return this.m_nVersion;
            }
            set { 
                this.m_nVersion = value;
            }
        }


        string Title
        {
            get {
                return this.m_strTitle;
            }
            set { 
                this.m_strTitle = value;
            }
        }


        uint CheckSum
        {
            get {
                return this.m_nCheckSum;
            }
            set { 
                this.m_nCheckSum = value;
            }
        }


        bool IsNotificationEnabled
        {
            get {
                return this.m_bNotificationEnabled;
            }
            set { 
                this.m_bNotificationEnabled = value;
            }
        }


        bool IsDirty
        {
            get {
                return this.m_bDirty;
            }
            set { 
                this.m_bDirty = value;
            }
        }


        bool IsNotificationActive
        {
            get {
                return this.m_bNotificationActive;
            }
            set { 
                this.m_bNotificationActive = value;
            }
        }


        bool AutoUpdate
        {
            get {
                return this.m_bAutoUpdate;
            }
            set { 
                this.m_bAutoUpdate = value;
            }
        }


        string DwgFingerprintGuid
        {
            get {
                return this.m_strDwgFingerprintGuid;
            }
            set { 
                this.m_strDwgFingerprintGuid = value;
            }
        }


        // Managed Variables

        static String m_sDictHeaderName = "ADSK_DXHEADER";

        /// <summary>
        /// Key of the template Xrecord in the table's extension dictionary.
        /// </summary>
        static String m_sDictTemplateName = "ADSK_DXTEMPLATE";

        /// <summary>
        /// Key of the optional tracking Xrecord. ClearData and SaveDxData may remove it on its own.
        /// </summary>
        static String m_sDictTrackingTableName = "ADSK_DXTRACKING";

        Template m_template;

        ObjectId m_tableId;

        String m_strTitle;

        uint m_nCheckSum;

        /// <summary>
        /// Tracked block records as XrefObjectId values. ReadDxTrackingTable,
        /// ReadObjectIdsFromTrackingTable, ConvertReferencesToRecords and Copy fill it, and
        /// WriteDxTrackingTable writes it.
        /// </summary>
        SetCollection m_blockRecords;

        bool m_bNotificationEnabled;

        bool m_bDirty;

        bool m_bNotificationActive;

        bool m_bAutoUpdate;

        /// <summary>
        /// Stays empty until read from a header or filled by WriteDxHeader.
        /// </summary>
        String m_strDwgFingerprintGuid;

        /// <summary>
        /// Version written into every header, and compared with Version to decide whether
        /// SaveDxData rewrites all parts.
        /// </summary>
        static int m_nCurrentVersion;



    }
}

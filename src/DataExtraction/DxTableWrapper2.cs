/*
 * Checks whether a table is tied to a data link whose adapter id equals the extraction adapter
 * string, and finds the extraction file behind such a link. IsDxTable(ObjectId) opens the table in
 * a read-only transaction and passes it to IsDxTable(Table), which opens each of the table's link
 * ids in a second read-only transaction. GetExtractionFilename first runs the id check, then opens
 * the table again and hands the first valid matching link to DxDataAdapter.GetDxeFilePathName.
 * Each method disposes the transactions it creates in finally blocks, so returns from inside the
 * loops still release them.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Internal;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    public class DxTableWrapper2
    {
        /// <summary>
        /// Id of the table every instance method works on; set once by the internal constructor.
        /// </summary>
        protected ObjectId m_idTable;
        internal DxTableWrapper2(ObjectId idTable)
        {
            this.m_idTable = idTable;
        }

        /// <summary>
        /// Returns an empty string when the table has no extraction link or the check fails with a
        /// host exception, and otherwise the .dxe file of the first valid extraction link, a relative
        /// connection resolved against the table's drawing folder.
        /// </summary>
        internal string GetExtractionFilename()
        {
            try
            {
                if (!DxTableWrapper2.IsDxTable(this.m_idTable))
                {
                    return "";
                }
            }
            catch (EvnoTec.ZaldeLix.Runtime.Exception)
            {
                return "";
            }
            // Unlike the check above, this NoDatabase throw sits outside a try and is not caught
            // here.
            Database workingDatabase = this.m_idTable.Database;
            if (null == workingDatabase)
            {
                throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.NoDatabase);
            }
            ReadOnlyTransaction readOnlyTransaction = null;
            string result;
            try
            {
                readOnlyTransaction = new ReadOnlyTransaction(workingDatabase);
                using (Table table = (Table)readOnlyTransaction.GetObject(this.m_idTable))
                {
                    ObjectIdCollection objectIdCollection = table.GetDataLink();
                    // Links are tried in collection order; the return inside the loop still runs
                    // the using disposal of the table and then the finally block.
                    foreach (ObjectId current in objectIdCollection)
                    {
                        DataLink dataLink = (DataLink)readOnlyTransaction.GetObject(current);
                        // This test also requires IsValid, which IsDxTable does not, so a table
                        // whose only extraction link is invalid passes IsDxTable yet yields an
                        // empty string here.
                        if (null != dataLink && dataLink.IsValid && dataLink.DataAdapterId == "EvnoTec.ZaldeLix.DataExtraction.DxDataLinkAdapter")
                        {
                            result = DxDataAdapter.GetDxeFilePathName(dataLink);
                            return result;
                        }
                    }
                }
            }
            finally
            {
                if (null != readOnlyTransaction)
                {
                    readOnlyTransaction.Dispose();
                }
            }
            // Reached when no link matches, including when the table has no link ids.
            result = "";            
            return result;
        }
        /// <summary>
        /// Returns true on the first link id that opens as exactly DataLink (GetType equality, so a
        /// subclass does not count) with the extraction adapter id. A null link collection or no
        /// match gives false. A table with no database throws NoDatabase, which this overload does
        /// not catch.
        /// </summary>
        public static bool IsDxTable(Table table)
        {
            Database workingDatabase = table.Database;
            if (null == workingDatabase)
            {
                throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.NoDatabase);
            }
            ObjectIdCollection dataLink = table.GetDataLink();
            if (null != dataLink)
            {
                ReadOnlyTransaction readOnlyTransaction = null;
                bool result;
                try
                {
                    readOnlyTransaction = new ReadOnlyTransaction(workingDatabase);
                    foreach (ObjectId current in dataLink)
                    {
                        DBObject @object = readOnlyTransaction.GetObject(current);
                        if (@object.GetType() == typeof(DataLink) && ((DataLink)@object).DataAdapterId == "EvnoTec.ZaldeLix.DataExtraction.DxDataLinkAdapter")
                        {
                            result = true;
                            return result;
                        }
                    }
                }
                finally
                {
                    if (null != readOnlyTransaction)
                    {
                        readOnlyTransaction.Dispose();
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Wraps the table overload: any host exception, including the NoDatabase thrown below or
        /// one raised by the table overload, gives false instead of propagating; other exception
        /// types still reach the caller.
        /// </summary>
        public static bool IsDxTable(ObjectId id)
        {
            try
            {
                // Only ids that are resident and not effectively erased are opened; all others
                // return false without a transaction.
                if (id.IsResident && !id.IsEffectivelyErased)
                {
                    Database workingDatabase = id.Database;
                    if (null == workingDatabase)
                    {
                        throw new EvnoTec.ZaldeLix.Runtime.Exception(ErrorStatus.NoDatabase);
                    }
                    ReadOnlyTransaction readOnlyTransaction = null;
                    bool result;
                    try
                    {
                        readOnlyTransaction = new ReadOnlyTransaction(workingDatabase);
                        Table table = null;
                        try
                        {
                            table = (Table)readOnlyTransaction.GetObject(id);
                            result = DxTableWrapper2.IsDxTable(table);
                        }
                        finally
                        {
                            // The table is disposed here, before the outer finally disposes the
                            // transaction it came from.
                            if (null != table)
                            {
                                table.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        if (null != readOnlyTransaction)
                        {
                            readOnlyTransaction.Dispose();
                        }
                    }
                    return result;
                }
                else
                {
                    return false;
                }
            }
            catch (EvnoTec.ZaldeLix.Runtime.Exception)
            {
            }
            return false;
        }

    }
}

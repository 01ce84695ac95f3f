/*
 * Writes extracted data sets to Excel workbooks or Access databases through OLE DB. A caller first
 * clears the target with DeleteDataFile. CreateEmptyDbFromDataSet then builds a connect string
 * from the output type and the Jet/ACE choice, opens it, and issues one CREATE TABLE per
 * DataTable, with column types mapped from .NET types by GetSqlType. The connection is handed back
 * open for filling. Error texts are looked up through LocalResources.
 */
using System;
using System.IO;
using System.Data;
using EvnoTec.ZaldeLix.OleDb64;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    public partial class AdoOutput
    {
        /// <summary>
        /// Connect-string templates in which {0} takes the file path, wrapped in single quotes.
        /// getConnectString reads them from a fresh instance, so changing them on some other
        /// instance does not affect it.
        /// </summary>
        public String sJetProvider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source='{0}'";
        public String sAceProvider = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source='{0}'";

        /// <summary>
        /// Only xls and mdb are accepted by getConnectString; every other value makes it throw
        /// ArgumentException.
        /// </summary>
        public enum OutputType
        {
            none,
            xls,
            mdb,
            xml,
            csvSystemDefault,
            csvAnsi,
            csvUnicode,
            tabSystemDefault,
            tabAnsi,
            tabUnicode,
        }

        public static void DeleteDataFile(String filename)
        {
            FileInfo fi = new FileInfo(filename);
            if (fi != null && fi.Exists)
            {
                // An IOException from the delete is rethrown with a localized message naming the
                // file; other exceptions pass through unchanged.
                try { fi.Delete(); }
                catch (IOException) { throw new IOException(String.Format(LocalResources.GetString("ErrorWritingFile"), filename)); }
                // A new FileInfo is needed because Exists on the old one is cached from before the
                // delete; if the file is still there, writing is refused.
                fi = new FileInfo(filename);
                if (fi.Exists)
                    throw new IOException("Unable to write to file: " + filename);
            }
        }

        /// <summary>
        /// Opens a connection on the output file and creates in it one table per table of the data
        /// set, with its columns, empty; the connection is returned open. The file must not exist
        /// (see DeleteDataFile).
        /// </summary>
        static private OleDbConnection CreateEmptyDbFromDataSet(String filename, DataSet ds, OutputType ot, bool bAceProvider)
        {
            OleDbConnection connection = new OleDbConnection(getConnectString(filename, ot, bAceProvider));
            connection.Open();
            foreach (DataTable table in ds.Tables)
            {
                System.Text.StringBuilder sql = new System.Text.StringBuilder();
                // Names are bracket-quoted with any ']' doubled, so a table named a]b is written
                // as [a]]b].
                sql.Append("CREATE TABLE [").Append(table.TableName.Replace("]", "]]")).Append("] (");
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    DataColumn column = table.Columns[i];
                    if (i > 0)
                        sql.Append(", ");
                    sql.Append('[').Append(column.ColumnName.Replace("]", "]]")).Append("] ").Append(GetSqlType(column.DataType));
                }
                sql.Append(')');
                using (OleDbCommand command = new OleDbCommand(sql.ToString(), connection))
                {
                    command.ExecuteNonQuery();
                }
            }
            // The connection stays open; the caller takes it over and must close or dispose it.
            return connection;
        }

        /// <summary>
        /// The Jet SQL type of a column of the .NET type.
        /// </summary>
        static private string GetSqlType(Type type)
        {
            if (type == typeof(bool))
                return "BIT";
            if (type == typeof(byte) || type == typeof(short) || type == typeof(sbyte))
                return "SHORT";
            if (type == typeof(int) || type == typeof(ushort) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong))
                return "LONG";
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                return "DOUBLE";
            if (type == typeof(DateTime))
                return "DATETIME";
            // Any type not matched above, such as string, Guid or byte[], falls back to MEMO.
            return "MEMO";
        }

        /// <summary>
        /// The OLE DB connect string for the output file: the Excel workbook (Excel 8.0 for Jet,
        /// Excel 12.0 for ACE) or the Access database; the other output types are no databases.
        /// </summary>
        static private string getConnectString(string filename, OutputType ot, bool bAceProvider)
        {
            // The templates are instance fields, so a throwaway instance supplies their initial
            // values.
            AdoOutput output = new AdoOutput();
            string connect = String.Format(bAceProvider ? output.sAceProvider : output.sJetProvider, filename);
            switch (ot)
            {
                case OutputType.xls:
                    // HDR=YES makes the first sheet row hold the column names.
                    return connect + (bAceProvider ? ";Extended Properties=\"Excel 12.0;HDR=YES\"" : ";Extended Properties=\"Excel 8.0;HDR=YES\"");
                case OutputType.mdb:
                    return connect;
                default:
                    throw new ArgumentException("Not a database output type: " + ot, "ot");
            }
        }

        /// <summary>
        /// The overloads without the provider flag always use the ACE provider.
        /// </summary>
        static private OleDbConnection CreateEmptyDbFromDataSet(String filename, DataSet ds, OutputType ot)
        {
            return CreateEmptyDbFromDataSet(filename, ds, ot, bAceProvider: true);
        }

        static private string getConnectString(string filename, OutputType ot)
        {
            return getConnectString(filename, ot, bAceProvider: true);
        }
    }

    class LocalResources
    {
        static System.Resources.ResourceManager mResourceManager;
        /// <summary>
        /// Looks the name up in the resources tied to LocalResources, building a new
        /// ResourceManager on each call; a name not found yields null.
        /// </summary>
        public static string GetString(string name)
        {
            mResourceManager = new System.Resources.ResourceManager(typeof(LocalResources));
            return mResourceManager.GetString(name);
        }
    }
}

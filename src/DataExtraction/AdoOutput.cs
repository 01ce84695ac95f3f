using System;
using System.IO;
using System.Data;
using System.Data.OleDb;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    public partial class AdoOutput
    {
        public String sJetProvider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source='{0}'";
        public String sAceProvider = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source='{0}'";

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

        /// <summary>
        /// Removes an existing output file before a new export; a missing file is not an error. The
        /// second existence check catches a delete that returned without actually removing the
        /// file.
        /// </summary>
        public static void DeleteDataFile(String filename)
        {
            FileInfo fi = new FileInfo(filename);
            if (fi != null && fi.Exists)
            {
                try { fi.Delete(); }
                catch (IOException) { throw new IOException(String.Format(LocalResources.GetString("ErrorWritingFile"), filename)); }
                fi = new FileInfo(filename);
                if (fi.Exists)
                    throw new IOException("Unable to write to file: " + filename);
            }
        }

        /// <summary>
        /// Overload that always asks for the ACE provider rather than Jet.
        /// </summary>
        static private OleDbConnection CreateEmptyDbFromDataSet(String filename, DataSet ds, OutputType ot)
        {
            return CreateEmptyDbFromDataSet(filename, ds, ot, bAceProvider: true);
        }

        /// <summary>
        /// Overload that always builds the connect string for the ACE provider.
        /// </summary>
        static private string getConnectString(string filename, OutputType ot)
        {
            return getConnectString(filename, ot, bAceProvider: true);
        }
    }

    class LocalResources
    {
        static System.Resources.ResourceManager mResourceManager;
        /// <summary>
        /// Builds a new ResourceManager on every call, replacing the static field each time, so the
        /// field holds no cache between calls.
        /// </summary>
        public static string GetString(string name)
        {
            mResourceManager = new System.Resources.ResourceManager(typeof(LocalResources));
            return mResourceManager.GetString(name);
        }
    }
}

// Stand-in for the Jet OLE DB server: a session on one data file. Open creates the file when it is not
// there yet; the table schema rowset lists the file's tables.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;

namespace EvnoTec.ZaldeLix.OleDb32
{
    internal sealed class JetConnection : IOleDbConnection
    {
        /// <summary>
        /// DBSCHEMA_TABLES (OleDbSchemaGuid.Tables); restrictions: catalog, schema, table name, table type.
        /// </summary>
        private static readonly Guid TablesSchema = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");

        private readonly string m_initString;
        private SqliteConnection m_db;

        public JetConnection(string initString)
        {
            m_initString = initString ?? "";
        }

        /// <summary>
        /// ConnectionState's numbers: Closed 0, Open 1.
        /// </summary>
        public int State
        {
            get { return m_db == null ? 0 : 1; }
        }

        internal SqliteConnection Database
        {
            get
            {
                if (m_db == null)
                {
                    throw JetDbMgr.Error(JetDbMgr.E_FAIL, "The connection is closed.");
                }
                return m_db;
            }
        }

        public void Open()
        {
            if (m_db != null)
            {
                throw JetDbMgr.Error(JetDbMgr.E_FAIL, "The connection is already open.");
            }
            DbConnectionStringBuilder init = new DbConnectionStringBuilder();
            object provider, source;
            try
            {
                init.ConnectionString = m_initString;
            }
            catch (ArgumentException e)
            {
                throw JetDbMgr.Error(JetDbMgr.E_FAIL, e.Message);
            }
            init.TryGetValue("Provider", out provider);
            string name = Convert.ToString(provider);
            if (!name.StartsWith("Microsoft.Jet.OLEDB.", StringComparison.OrdinalIgnoreCase) && !name.StartsWith("Microsoft.ACE.OLEDB.", StringComparison.OrdinalIgnoreCase))
            {
                throw JetDbMgr.Error(JetDbMgr.REGDB_E_CLASSNOTREG, "The '" + name + "' provider is not registered on the local machine.");
            }
            if (!init.TryGetValue("Data Source", out source) || String.IsNullOrEmpty(Convert.ToString(source)))
            {
                throw JetDbMgr.Error(JetDbMgr.E_FAIL, "No data source was given.");
            }
            SqliteConnectionStringBuilder file = new SqliteConnectionStringBuilder();
            file.DataSource = Path.GetFullPath(Convert.ToString(source));
            // Unlike Jet, which fails to open a data file that does not exist, ReadWriteCreate
            // here makes a new empty file at that path.
            file.Mode = SqliteOpenMode.ReadWriteCreate;
            file.Pooling = false;
            SqliteConnection db = new SqliteConnection(file.ToString());
            try
            {
                db.Open();
                using (SqliteCommand check = db.CreateCommand())
                {
                    // Reads the schema, so that a file in another format fails here, as in Jet.
                    check.CommandText = "PRAGMA synchronous = OFF; SELECT count(*) FROM sqlite_master";
                    check.ExecuteScalar();
                }
            }
            catch (SqliteException e)
            {
                db.Dispose();
                throw JetDbMgr.Error(JetDbMgr.E_FAIL, "Cannot open the data file '" + file.DataSource + "': " + e.Message);
            }
            m_db = db;
        }

        public void Close()
        {
            if (m_db != null)
            {
                m_db.Dispose();
                m_db = null;
            }
        }

        public object GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != TablesSchema)
            {
                // Only the tables rowset is served here; Jet also gives the columns, indexes, keys
                // and other rowsets, which here all fail with DB_E_NOTSUPPORTED.
                throw JetDbMgr.Error(JetDbMgr.DB_E_NOTSUPPORTED, "The provider does not support the schema rowset " + schema.ToString("B") + ".");
            }
            // Four columns only, where Jet's tables rowset also has TABLE_GUID, DESCRIPTION,
            // TABLE_PROPID, DATE_CREATED and DATE_MODIFIED.
            DataTable tables = new DataTable("Tables");
            tables.Columns.Add("TABLE_CATALOG", typeof(string));
            tables.Columns.Add("TABLE_SCHEMA", typeof(string));
            tables.Columns.Add("TABLE_NAME", typeof(string));
            tables.Columns.Add("TABLE_TYPE", typeof(string));
            using (SqliteCommand command = Database.CreateCommand())
            {
                // Only TABLE and VIEW rows come back here, where Jet also lists its system tables
                // as SYSTEM TABLE and linked tables as LINK.
                command.CommandText = "SELECT name, upper(type) FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite!_%' ESCAPE '!'"
                    + " AND (@name IS NULL OR name = @name COLLATE NOCASE) AND (@type IS NULL OR upper(type) = upper(@type)) ORDER BY name";
                command.Parameters.AddWithValue("@name", Restriction(restrictions, 2));
                command.Parameters.AddWithValue("@type", Restriction(restrictions, 3));
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        tables.Rows.Add(DBNull.Value, DBNull.Value, reader.GetString(0), reader.GetString(1));
                    }
                }
            }
            return tables;
        }

        private static object Restriction(object[] restrictions, int index)
        {
            return restrictions != null && index < restrictions.Length && restrictions[index] != null ? restrictions[index] : DBNull.Value;
        }

        public IOleDbCommand CreateCommand()
        {
            return new JetCommand(null, this);
        }
    }
}

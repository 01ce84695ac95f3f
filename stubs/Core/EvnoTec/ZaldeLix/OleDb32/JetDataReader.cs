// Stand-in for the Jet OLE DB server: the rows of a query, read forward. A column's value comes back
// as the .NET type of its declared Jet type (TEXT(n) string, LONG int, DOUBLE double, DATETIME DateTime,
// YESNO bool, ...), or DBNull.
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace EvnoTec.ZaldeLix.OleDb32
{
    internal sealed class JetDataReader : IOleDbDataReader
    {
        private static readonly Dictionary<string, Type> DeclaredTypes = Types(
            typeof(string), "TEXT CHAR VARCHAR NCHAR NVARCHAR CHARACTER STRING MEMO NOTE LONGTEXT LONGCHAR NTEXT ALPHANUMERIC",
            typeof(bool), "YESNO BIT LOGICAL LOGICAL1 BOOLEAN",
            typeof(byte), "BYTE TINYINT INTEGER1",
            typeof(short), "SHORT SMALLINT INTEGER2",
            typeof(int), "LONG INT INTEGER INTEGER4 COUNTER AUTOINCREMENT",
            typeof(float), "SINGLE FLOAT4 IEEESINGLE",
            typeof(double), "DOUBLE FLOAT FLOAT8 IEEEDOUBLE NUMBER REAL",
            typeof(decimal), "CURRENCY MONEY DECIMAL NUMERIC DEC",
            typeof(DateTime), "DATETIME DATE TIME TIMESTAMP",
            typeof(Guid), "GUID UNIQUEIDENTIFIER",
            typeof(byte[]), "BINARY VARBINARY IMAGE LONGBINARY OLEOBJECT GENERAL BLOB");

        private readonly SqliteCommand m_command;
        private readonly SqliteDataReader m_reader;
        private bool m_onRow;

        public JetDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            m_command = command;
            m_reader = reader;
        }

        public bool Read()
        {
            m_onRow = m_reader.Read();
            return m_onRow;
        }

        public object GetObject(string bstrName)
        {
            if (!m_onRow)
            {
                throw JetDbMgr.Error(JetDbMgr.E_FAIL, "No data exists for the row/column.");
            }
            int ordinal;
            try
            {
                ordinal = m_reader.GetOrdinal(bstrName);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException)
            {
                throw JetDbMgr.Error(JetDbMgr.E_FAIL, "Item '" + bstrName + "' not found in this collection.");
            }
            if (m_reader.IsDBNull(ordinal))
            {
                return DBNull.Value;
            }
            object value = m_reader.GetValue(ordinal);
            string declared = m_reader.GetDataTypeName(ordinal).Trim();
            int end = 0;
            while (end < declared.Length && (Char.IsLetterOrDigit(declared[end]) || declared[end] == '_'))
            {
                end++;
            }
            Type type;
            // A declared type not in the table comes back as SQLite stored it, as long, double,
            // string or byte[], where Jet gives every column one of its own types.
            if (!DeclaredTypes.TryGetValue(declared.Substring(0, end), out type) || type.IsInstanceOfType(value))
            {
                return value;
            }
            try
            {
                if (type == typeof(Guid))
                {
                    return value is byte[] ? new Guid((byte[])value) : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                return type == typeof(DateTime) && value is string ? DateTime.Parse((string)value, CultureInfo.InvariantCulture) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
            {
                // A value that does not fit its column's type comes back as it was stored.
                return value;
            }
        }

        public void Close()
        {
            m_reader.Dispose();
            m_command.Dispose();
        }

        private static Dictionary<string, Type> Types(params object[] typesAndNames)
        {
            Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < typesAndNames.Length; i += 2)
            {
                foreach (string name in ((string)typesAndNames[i + 1]).Split(' '))
                {
                    types[name] = (Type)typesAndNames[i];
                }
            }
            return types;
        }
    }
}

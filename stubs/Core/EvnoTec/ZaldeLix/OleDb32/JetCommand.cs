// Stand-in for the Jet OLE DB server: a command on a session. Its Jet SQL runs on the session's data
// file with the parameters bound in order to the ? markers.
using System;
using System.Text;
using Microsoft.Data.Sqlite;

namespace EvnoTec.ZaldeLix.OleDb32
{
    internal sealed class JetCommand : IOleDbCommand
    {
        private readonly JetConnection m_connection;
        private readonly JetParameterCollection m_parameters = new JetParameterCollection();

        public JetCommand(string commandText, JetConnection connection)
        {
            CommandText = commandText;
            CommandType = 1; // CommandType.Text
            m_connection = connection;
        }

        public string CommandText { get; set; }

        public int CommandType { get; set; }

        public IOleDbParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw JetDbMgr.Error(JetDbMgr.DB_E_ERRORSINCOMMAND, e.Message);
                }
            }
        }

        public IOleDbDataReader ExecuteReader()
        {
            SqliteCommand command = Prepare();
            try
            {
                return new JetDataReader(command, command.ExecuteReader());
            }
            catch (SqliteException e)
            {
                command.Dispose();
                throw JetDbMgr.Error(JetDbMgr.DB_E_ERRORSINCOMMAND, e.Message);
            }
        }

        private SqliteCommand Prepare()
        {
            if (m_connection == null)
            {
                throw JetDbMgr.Error(JetDbMgr.E_FAIL, "The command has no connection.");
            }
            int markers;
            string sql = ToSqlite(CommandText ?? "", out markers);
            if (markers > m_parameters.Count)
            {
                throw JetDbMgr.Error(JetDbMgr.DB_E_PARAMNOTOPTIONAL, "No value given for one or more required parameters.");
            }
            SqliteCommand command = m_connection.Database.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < markers; i++)
            {
                command.Parameters.AddWithValue("?" + (i + 1), m_parameters[i].StoredValue());
            }
            return command;
        }

        /// <summary>
        /// Jet SQL to SQLite's: the n-th ? marker becomes ?n, and in a table definition the Jet memo
        /// types (MEMO, NOTE) become TEXT, so that SQLite keeps their text as text. Quoted strings and
        /// [bracketed] or "quoted" names are copied as they are.
        /// </summary>
        private static string ToSqlite(string sql, out int markers)
        {
            StringBuilder result = new StringBuilder(sql.Length + 8);
            string trimmed = sql.TrimStart();
            bool definition = trimmed.StartsWith("CREATE", StringComparison.OrdinalIgnoreCase) || trimmed.StartsWith("ALTER", StringComparison.OrdinalIgnoreCase);
            bool afterName = false;
            int depth = 0;
            markers = 0;
            for (int i = 0; i < sql.Length; )
            {
                char c = sql[i];
                if (c == '\'' || c == '"' || c == '[' || c == '`')
                {
                    char close = c == '[' ? ']' : c;
                    int end = sql.IndexOf(close, i + 1);
                    while (end >= 0 && close != ']' && end + 1 < sql.Length && sql[end + 1] == close)
                    {
                        end = sql.IndexOf(close, end + 2);
                    }
                    end = end < 0 ? sql.Length : end + 1;
                    result.Append(sql, i, end - i);
                    afterName = c != '\'';
                    i = end;
                }
                else if (Char.IsLetter(c) || c == '_')
                {
                    int end = i;
                    while (end < sql.Length && (Char.IsLetterOrDigit(sql[end]) || sql[end] == '_'))
                    {
                        end++;
                    }
                    string word = sql.Substring(i, end - i);
                    bool memo = definition && afterName && depth > 0 && (word.Equals("MEMO", StringComparison.OrdinalIgnoreCase) || word.Equals("NOTE", StringComparison.OrdinalIgnoreCase));
                    result.Append(memo ? "TEXT" : word);
                    afterName = true;
                    i = end;
                }
                else
                {
                    if (c == '?')
                    {
                        result.Append('?').Append(++markers);
                    }
                    else
                    {
                        // A # of a Jet date literal and the & that Jet uses to join strings fall
                        // through here and are copied unchanged, so SQLite reads them by its own
                        // rules (& is a bitwise AND there), unlike Jet, which takes #...# as a
                        // date and & as concatenation.
                        result.Append(c);
                    }
                    depth += c == '(' ? 1 : c == ')' ? -1 : 0;
                    afterName = afterName && Char.IsWhiteSpace(c);
                    i++;
                }
            }
            return result.ToString();
        }
    }
}

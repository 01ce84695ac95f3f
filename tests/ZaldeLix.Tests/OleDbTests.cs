/*
 * Tests the OleDb64 classes a plugin uses for data files. Run splices a method body into the open
 * Cmds class, replaces every FILE token with a path, and compiles with System.Data and System.Xml.
 * It then loads the plugin and runs its OLE command. One test creates, fills, lists and queries a
 * table and inspects the file on disk; the other checks that each failure reaches the caller as a
 * COMException with a specific code and message.
 */
using System.IO;
using System.Text;
using Xunit;

namespace ZaldeLix.Tests
{
    public class OleDbTests
    {
        /// <summary>
        /// Header leaves Cmds open and Run appends the closing brace. W adds a newline after each
        /// message, so the row assertion below can match whole lines.
        /// </summary>
        private const string Header = @"
using System;
using System.Data;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.OleDb64;
using EvnoTec.ZaldeLix.Runtime;
public static class Cmds
{
    static void W(string format, params object[] args) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(format + ""\n"", args); }
";

        private static string Run(string body, string file)
        {
            // Backslashes are doubled because the path lands inside regular string literals in the
            // plugin source. FILE may be followed by /a.mdb and similar, so a folder can be passed
            // too.
            string plugin = HostRun.Plugin(Header + body.Replace("FILE", file.Replace("\\", "\\\\")) + "}\n", "System.Data.dll", "System.Xml.dll");
            return HostRun.Run("NETLOAD " + plugin + "\nOLE\n");
        }

        [Fact]
        public void APluginCreatesWritesAndReadsBackAJetDataFileThroughTheFacade()
        {
            // Both connections name this same .mdb, so the second one, using a different provider
            // string, reads what the first wrote.
            string file = Path.Combine(Path.GetDirectoryName(HostRun.Drawing("x.dwg")), "doors.mdb");
            // The rows check parameter handling: a quote and a question mark in text stay plain
            // data, and the string "3" is stored in the INTEGER column. DBNull gives a null memo,
            // and "007" keeps its leading zeros as text.
            string output = Run(@"
    [CommandMethod(""OLE"")]
    public static void Ole()
    {
        OleDbConnection conn = new OleDbConnection(""Provider=Microsoft.ACE.OLEDB.12.0;Data Source='FILE'"");
        conn.Open();
        W(""|state {0}"", conn.State);
        new OleDbCommand(""CREATE TABLE [Door List] ([Name] TEXT(255), [Count] INTEGER, [Width] DOUBLE, [Note] MEMO, [Done] YESNO)"", conn).ExecuteNonQuery();
        OleDbCommand insert = new OleDbCommand(""INSERT INTO [Door List] VALUES (?, ?, ?, ?, ?)"", conn);
        OleDbParameter name = insert.Parameters.Add(""Name"", OleDbType.VarWChar);
        OleDbParameter count = insert.Parameters.Add(""Count"", OleDbType.Integer);
        OleDbParameter width = insert.Parameters.Add(""Width"", OleDbType.Double);
        OleDbParameter note = insert.Parameters.Add(""Note"", OleDbType.LongVarWChar);
        OleDbParameter done = insert.Parameters.Add(""Done"", OleDbType.Boolean);
        object[][] rows = { new object[] { ""D1 'front'"", 2, 0.9, ""007"", true }, new object[] { ""D2?"", ""3"", 1.25, DBNull.Value, false }, new object[] { ""D3"", 1, 0.4, ""x"", true } };
        foreach (object[] row in rows)
        {
            name.Value = row[0]; count.Value = row[1]; width.Value = row[2]; note.Value = row[3]; done.Value = row[4];
            W(""|inserted {0} {1}"", insert.ExecuteNonQuery(), name.Value);
        }
        foreach (DataRow t in conn.GetOleDbSchemaTable(new Guid(""c8b52229-5cf3-11ce-ade5-00aa0044773d""), new object[] { null, null, null, ""TABLE"" }).Rows)
            W(""|table {0} {1}"", t[""TABLE_NAME""], t[""TABLE_TYPE""]);
        conn.Close();
        W(""|state {0}"", conn.State);
        conn = new OleDbConnection(""Provider=Microsoft.Jet.OLEDB.4.0;Data Source='FILE'"");
        conn.Open();
        OleDbCommand select = new OleDbCommand(""SELECT * FROM [Door List] WHERE [Width] > ? ORDER BY [Name]"", conn);
        select.Parameters.Add(""Min"", OleDbType.Double).Value = 0.5;
        OleDbDataReader reader = select.ExecuteReader();
        while (reader.Read())
            W(""|row {0} {1} {2} {3} {4} {5}"", reader[""name""], reader[""Count""].GetType().Name, reader[""Width""], reader[""Note""], reader[""Note""].GetType().Name, reader[""Done""]);
        reader.Close();
        conn.Dispose();
        W(""|disposed {0}"", conn.State);
    }
", file);

            Assert.Contains("|state Open", output);
            Assert.Contains("|disposed Closed", output);
            Assert.Contains("|inserted 1 D1 'front'", output);
            Assert.Contains("|inserted 1 D2?", output);
            Assert.Contains("|table Door List TABLE", output);
            Assert.Contains("|state Closed", output);
            // With Min 0.5 the SELECT drops D3 (width 0.4) and returns rows ordered by Name. The
            // lookup "name" matches the Name column, and Count reads back as Int32 even for the
            // string "3". The null Note prints empty with type DBNull. Carriage returns are
            // stripped so the newline check holds on either line ending.
            Assert.Contains("|row D1 'front' Int32 0.9 007 String True\n|row D2? Int32 1.25  DBNull False\n", output.Replace("\r", ""));
            Assert.DoesNotContain("|row D3", output);
            // The file written under the .mdb name is an SQLite database, whatever provider string
            // opened it.
            Assert.StartsWith("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 15));
        }

        [Fact]
        public void TheServersErrorsReachTheCallerAsComErrors()
        {
            // FILE is replaced by the folder here, so each connection string names its own file
            // inside it.
            string directory = Path.GetDirectoryName(HostRun.Drawing("x.dwg"));
            // old.mdb holds plain text rather than a database, which makes opening it fail with
            // the format error.
            File.WriteAllText(Path.Combine(directory, "old.mdb"), "Standard Jet DB, not this server's format");
            // Try runs one action and prints either ok, or the COMException's code as eight hex
            // digits followed by its message.
            string output = Run(@"
    static void Try(string what, Action action)
    {
        try { action(); W(""|{0} ok"", what); }
        catch (COMException e) { W(""|{0} {1:X8} {2}"", what, e.ErrorCode, e.Message); }
    }
    [CommandMethod(""OLE"")]
    public static void Ole()
    {
        Try(""provider"", () => new OleDbConnection(""Provider=SQLOLEDB;Data Source='FILE/a.mdb'"").Open());
        Try(""format"", () => new OleDbConnection(""Provider=Microsoft.Jet.OLEDB.4.0;Data Source='FILE/old.mdb'"").Open());
        OleDbConnection conn = new OleDbConnection(""Provider=Microsoft.Jet.OLEDB.4.0;Data Source='FILE/new.mdb'"");
        OleDbCommand create = new OleDbCommand(""CREATE TABLE T ([N] LONG)"", conn);
        Try(""closed"", () => create.ExecuteNonQuery());
        conn.Open();
        create.ExecuteNonQuery();
        Try(""table"", () => new OleDbCommand(""SELECT * FROM [Missing]"", conn).ExecuteReader());
        OleDbCommand insert = new OleDbCommand(""INSERT INTO T VALUES (?)"", conn);
        Try(""unbound"", () => insert.ExecuteNonQuery());
        OleDbParameter n = insert.Parameters.Add(""N"", OleDbType.Integer);
        Try(""unset"", () => insert.ExecuteNonQuery());
        n.Value = ""many"";
        Try(""mismatch"", () => insert.ExecuteNonQuery());
        conn.Close();
    }
", directory);

            // The cases run in order: an unregistered provider, a file in the wrong format, a
            // command on a closed connection, and a missing table. Then come an insert with no
            // parameter, one with a parameter whose value is unset, and one whose text value does
            // not fit the integer column.
            Assert.Contains("|provider 80040154 The 'SQLOLEDB' provider is not registered on the local machine.", output);
            Assert.Contains("|format 80004005 Cannot open the data file", output);
            Assert.Contains("|closed 80004005 The connection is closed.", output);
            Assert.Contains("|table 80040E14", output);
            Assert.Contains("|unbound 80040E10 No value given for one or more required parameters.", output);
            Assert.Contains("|unset 80040E10", output);
            Assert.Contains("|mismatch 80040E07 Data type mismatch", output);
            // The refused SQLOLEDB open must leave no a.mdb behind, so the provider is rejected
            // before any file is created.
            Assert.False(File.Exists(Path.Combine(directory, "a.mdb")));
        }
    }
}

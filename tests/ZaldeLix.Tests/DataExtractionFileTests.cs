/*
 * Checks how data-extraction files are handled: file references stored relative to the .dxe,
 * references repointed when files are copied elsewhere, and output data files created and removed.
 * Run joins Prelude, a command body and the closing brace of Cmds, and references System.Data and
 * System.Xml. It runs the command in the given drawings and strips carriage returns so assertions
 * can use "\n".
 */
using System.IO;
using Xunit;

namespace ZaldeLix.Tests
{
    public class DataExtractionFileTests
    {
        /// <summary>
        /// Prelude opens class Cmds and leaves it open for the command body. W writes one formatted
        /// line.
        /// </summary>
        private const string Prelude = @"
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.DataExtraction;
using EvnoTec.ZaldeLix.OleDb64;
using EvnoTec.ZaldeLix.Runtime;
public static class Cmds
{
    static void W(string format, params object[] args) { Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(format + ""\n"", args); }
";

        private static string Run(string body, string command, params string[] drawings)
        {
            string plugin = HostRun.Plugin(Prelude + body + "}\n", "System.Data.dll", "System.Xml.dll");
            return HostRun.Run("NETLOAD " + plugin + "\n" + command + "\n", drawings).Replace("\r", "");
        }

        [Fact]
        public void FileReferencesResolveRelativelyAfterAMoveAndAreRepointedWhenTheDxeIsTransmitted()
        {
            // Handle 2A in this drawing is what StringToObjectId looks up at the end of DXREF.
            string drawing = HostRun.Drawing("plan.dwg", "<drawing><line start=\"0,0\" end=\"1,0\" handle=\"2A\"/></drawing>");
            // The DxFileReference is built with the dxe folder as its base. After the drawing's
            // folder is moved, resolving against the moved dxe folder gives the drawing's new
            // path. AdjustDxFileReference maps each file to a subfolder of sent: "" puts the .dxe
            // at the root and "dwgs" puts the drawing below it, so the copied drawing list reads
            // sent/dwgs/plan.dwg. "2A|1" gives a null id.
            string output = Run(@"
    [CommandMethod(""DXREF"")]
    public static void Ref()
    {
        Database db = HostApplicationServices.WorkingDatabase;
        string dir = Path.GetDirectoryName(db.Filename), moved = dir + ""-moved"", sent = dir + ""-sent"";
        Directory.CreateDirectory(Path.Combine(dir, ""dxe""));
        DxFileReference r = new DxFileReference(Path.Combine(dir, ""dxe""), db.Filename);
        W(""|rel {0}"", r.ToString() == db.Filename);
        Directory.Move(dir, moved);
        W(""|resolved {0}"", r.Resolve(Path.Combine(moved, ""dxe"")) == Path.Combine(moved, ""plan.dwg""));
        DxExtractionSettings es = new DxExtractionSettings();
        es.DrawingDataExtractor.Settings.DrawingList.AddFile(new DxFileReference(moved, Path.Combine(moved, ""plan.dwg"")));
        string dxe = Path.Combine(moved, ""plan.dxe"");
        es.Save(dxe);
        Directory.CreateDirectory(Path.Combine(sent, ""dwgs""));
        File.Copy(dxe, Path.Combine(sent, ""plan.dxe""));
        DxUtil.AdjustDxFileReference(sent, new Dictionary<string, string> { { dxe, """" }, { Path.Combine(moved, ""plan.dwg""), ""dwgs"" } });
        IDxExtractionSettings back = DxExtractionSettings.FromFile(Path.Combine(sent, ""plan.dxe""));
        W(""|sent {0}"", back.DrawingDataExtractor.Settings.DrawingList.Files[0].ToString() == Path.Combine(sent, ""dwgs"", ""plan.dwg""));
        W(""|id {0} {1}"", DxUtil.StringToObjectId(db, ""2A"").Handle, DxUtil.StringToObjectId(db, ""2A|1"").IsNull);
    }
", "DXREF", drawing);

            // All checks print True in order, and "2A" finds handle 2A.
            Assert.Contains("|rel True\n|resolved True\n|sent True\n|id 2A True\n", output);
        }

        [Fact]
        public void AdoOutputCreatesTheDataFilesTablesThroughTheJetFacadeAndDeletesOldFiles()
        {
            // HostRun.Drawing is called only to get a folder for doors.mdb.
            string file = Path.Combine(Path.GetDirectoryName(HostRun.Drawing("x.dwg")), "doors.mdb");
            // CreateEmptyDbFromDataSet is not public, so reflection finds it by its exact
            // parameter list. It creates the file with a Door List table built from the DataSet
            // and returns a connection that takes the insert at once. A new Jet connection then
            // reads the row back.
            string output = Run(@"
    [CommandMethod(""DXADO"")]
    public static void Ado()
    {
        string file = """ + file.Replace("\\", "\\\\") + @""";
        DataSet ds = new DataSet();
        DataTable t = ds.Tables.Add(""Door List"");
        t.Columns.Add(""Name"", typeof(string));
        t.Columns.Add(""Count"", typeof(int));
        MethodInfo create = typeof(AdoOutput).GetMethod(""CreateEmptyDbFromDataSet"", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(string), typeof(DataSet), typeof(AdoOutput.OutputType), typeof(bool) }, null);
        OleDbConnection conn = (OleDbConnection)create.Invoke(null, new object[] { file, ds, AdoOutput.OutputType.mdb, false });
        OleDbCommand insert = new OleDbCommand(""INSERT INTO [Door List] VALUES (?, ?)"", conn);
        insert.Parameters.Add(""Name"", OleDbType.VarWChar).Value = ""D1"";
        insert.Parameters.Add(""Count"", OleDbType.Integer).Value = 2;
        insert.ExecuteNonQuery();
        conn.Close();
        conn = new OleDbConnection(""Provider=Microsoft.Jet.OLEDB.4.0;Data Source='"" + file + ""'"");
        conn.Open();
        OleDbDataReader reader = new OleDbCommand(""SELECT * FROM [Door List]"", conn).ExecuteReader();
        while (reader.Read()) W(""|row {0} {1}"", reader[""Name""], reader[""Count""]);
        reader.Close();
        conn.Close();
        try { create.Invoke(null, new object[] { file + "".csv"", ds, AdoOutput.OutputType.csvAnsi, true }); }
        catch (TargetInvocationException e) { W(""|csv {0}"", e.InnerException.GetType().Name); }
        AdoOutput.DeleteDataFile(file);
        AdoOutput.DeleteDataFile(file);
        W(""|deleted {0}"", !File.Exists(file));
    }
", "DXADO");

            // The output shows the row read back as D1 2, ArgumentException for the CSV output
            // type, and the file gone.
            Assert.Contains("|row D1 2\n|csv ArgumentException\n|deleted True\n", output);
        }
    }
}

// Stand-in for the host CAD's drawing file writer: writes a drawing's database at a path in the
// stand-in's plain text format.
using System.IO;

internal static class HostDrawingFile
{
    public static void Write(EvnoTec.ZaldeLix.DatabaseServices.Database database, string path)
    {
        File.WriteAllText(path, "<drawing />\n");
    }
}

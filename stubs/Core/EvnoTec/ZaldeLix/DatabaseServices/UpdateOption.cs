// Stand-in for the host's drawing database: what a data link update keeps of the table's own
// changes.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    [System.Flags]
    public enum UpdateOption
    {
        None = 0,
        OverwriteContentModifiedAfterUpdate = 0x20000,
        OverwriteFormatModifiedAfterUpdate = 0x40000,
        UpdateRowHeight = 0x80000,
        UpdateColumnWidth = 0x100000
    }
}

// Stand-in for the host's drawing database: which way a data link update goes: from the source
// into the drawing's data, or back.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum UpdateDirection
    {
        SourceToData = 1,
        eExtractDataFromSource = 1,
        DataToSource = 2,
        eWriteDataToSource = 2
    }
}

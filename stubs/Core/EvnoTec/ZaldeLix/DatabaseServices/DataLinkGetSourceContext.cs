// Stand-in for the host's drawing database: why a data link's source files are asked for.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    [System.Flags]
    public enum DataLinkGetSourceContext
    {
        eUnspecified = 0,
        eFileMangerEtransmit = 1,
        eXrefManager = 2,
        eFileMangerArchive = 3,
        eEtransmit = 4,
        eArchive = 8,
        eSaveContext = 16
    }
}

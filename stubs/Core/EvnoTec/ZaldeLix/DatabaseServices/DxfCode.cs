// Stand-in for the host's drawing database: the DXF group codes of typed values.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public enum DxfCode
    {
        Start = 0,
        Text = 1,
        Handle = 5,
        XCoordinate = 10,
        Real = 40,
        Int16 = 70,
        Int32 = 90,
        Bool = 290,
        BinaryChunk = 310,
        SoftPointerId = 330,
        HardPointerId = 340,
        ExtendedDataAsciiString = 1000,
        ExtendedDataRegAppName = 1001,
        ExtendedDataBinaryChunk = 1004,
        XDataHandle = 1005,
        ExtendedDataReal = 1040,
        ExtendedDataInteger16 = 1070,
        ExtendedDataInteger32 = 1071
    }
}

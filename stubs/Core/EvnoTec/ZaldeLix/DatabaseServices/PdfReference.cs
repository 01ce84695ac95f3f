// Stand-in for the host's drawing database: a PDF underlay.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class PdfReference : UnderlayReference
    {
    }
}

// Stand-in for the host's drawing database: data a data link brings into the drawing; a data
// adapter makes and fills it.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class LinkedData
    {
        public LinkedData()
        {
        }

        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
    }
}

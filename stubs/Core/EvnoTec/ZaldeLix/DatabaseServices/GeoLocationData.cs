// Stand-in for the host's drawing database: a drawing's geographic location (the object behind
// Database.GeoDataObject). The host's drawings carry none, so none is ever made.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class GeoLocationData : DBObject
    {
        public GeoLocationData()
        {
        }

        public string CoordinateSystem { get; set; } = "";

        internal override string DxfName
        {
            get { return "GEODATA"; }
        }
    }
}

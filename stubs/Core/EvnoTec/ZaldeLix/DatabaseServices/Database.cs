// Stand-in for the host's drawing database: one drawing's database.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class Database
    {
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
        }
    }
}

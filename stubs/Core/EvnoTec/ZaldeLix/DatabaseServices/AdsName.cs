// Stand-in for the host's drawing database: the two-word name of a selection set or an entity, as
// the host's command-line functions know it.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public struct AdsName
    {
        public AdsName(long name1, long name2)
        {
            Name1 = name1;
            Name2 = name2;
        }

        public long Name1 { get; }
        public long Name2 { get; }

        public override string ToString()
        {
            return "(" + Name1 + "," + Name2 + ")";
        }
    }
}

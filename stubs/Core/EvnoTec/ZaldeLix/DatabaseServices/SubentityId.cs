// Stand-in for the host's drawing database: a subentity's type and index within its entity.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public struct SubentityId
    {
        public SubentityId(SubentityType type, System.IntPtr index)
        {
            Type = type;
            IndexPtr = index;
        }

        public SubentityType Type { get; }
        public System.IntPtr IndexPtr { get; }
    }
}

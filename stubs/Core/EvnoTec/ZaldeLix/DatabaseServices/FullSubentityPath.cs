// Stand-in for the host's drawing database: the path from a top object through its containers to a
// subentity.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public struct FullSubentityPath
    {
        private ObjectId[] m_ids;

        public FullSubentityPath(ObjectId[] objectIds, SubentityId subentId)
        {
            m_ids = objectIds;
            SubentId = subentId;
        }

        public ObjectId[] GetObjectIds()
        {
            return m_ids ?? new ObjectId[0];
        }

        public SubentityId SubentId { get; }
    }
}

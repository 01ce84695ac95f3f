// Stand-in for the host's drawing database: an associative array (source entities repeated by
// item transforms), reached from the block reference that shows it. The host's drawings hold no
// associative arrays: no entity is one.
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class AssocArray
    {
        private readonly ObjectId m_entityId;
        private readonly ObjectIdCollection m_sourceEntities = new ObjectIdCollection();

        private AssocArray(ObjectId entityId)
        {
            m_entityId = entityId;
        }

        public static bool IsAssociativeArray(ObjectId entityId)
        {
            return false;
        }

        /// <summary>
        /// The array the entity shows; null for an entity that is none.
        /// </summary>
        public static AssocArray GetAssociativeArray(ObjectId entityId)
        {
            return IsAssociativeArray(entityId) ? new AssocArray(entityId) : null;
        }

        public ObjectId EntityId
        {
            get { return m_entityId; }
        }

        public ObjectIdCollection SourceEntities
        {
            get { return m_sourceEntities; }
        }

        public ItemLocator[] getItems(bool skipErased)
        {
            return new ItemLocator[0];
        }

        public Matrix3d GetItemTransform(ItemLocator locator)
        {
            throw new Runtime.Exception(ErrorStatus.InvalidInput);
        }
    }
}

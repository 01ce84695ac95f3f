// Stand-in for the host's drawing database: the attribute references of a block reference, by id.
using System.Collections;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class AttributeCollection : IEnumerable
    {
        private readonly BlockReference m_owner;

        internal AttributeCollection(BlockReference owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { return m_owner.AttributeIds.Count; }
        }

        public ObjectId this[int index]
        {
            get { return m_owner.AttributeIds[index]; }
        }

        /// <summary>
        /// Adds the attribute to the reference's database, owned by the reference; the reference
        /// must be in a database and open for write.
        /// </summary>
        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            m_owner.AssertWriteEnabled();
            if (m_owner.Database == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            return Append(attribute, 0);
        }

        /// <summary>
        /// Adds the attribute under the handle (0 for the next one), without the checks of
        /// AppendAttribute.
        /// </summary>
        internal ObjectId Append(AttributeReference attribute, long handle)
        {
            ObjectId id = m_owner.Database.AddObject(attribute, m_owner.ObjectId, handle);
            m_owner.AttributeIds.Add(id);
            return id;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<ObjectId>(m_owner.AttributeIds).GetEnumerator();
        }
    }
}

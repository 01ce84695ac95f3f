// Stand-in for the host's drawing database: a multileader whose content is a block: the block it
// shows, where, and the values of the block's attributes (by the id of their definition). The
// leader lines are not modelled.
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class MLeader : Entity
    {
        private ObjectId m_blockContentId;
        private Point3d m_blockPosition;
        private List<KeyValuePair<ObjectId, string>> m_attributes = new List<KeyValuePair<ObjectId, string>>();

        public MLeader()
        {
        }

        /// <summary>
        /// The block the leader shows as its content; null for none.
        /// </summary>
        public ObjectId BlockContentId
        {
            get { return m_blockContentId; }
            set
            {
                AssertWriteEnabled();
                if (!value.IsNull && !(Database.ObjectFromId(value) is BlockTableRecord))
                {
                    throw new Runtime.Exception(ErrorStatus.WrongObjectType);
                }
                m_blockContentId = value;
            }
        }

        public Point3d BlockPosition
        {
            get { return m_blockPosition; }
            set
            {
                AssertWriteEnabled();
                m_blockPosition = value;
            }
        }

        /// <summary>
        /// A new attribute reference (in no database) holding the content's value for the
        /// definition: the value set, else the definition's default.
        /// </summary>
        public AttributeReference GetBlockAttribute(ObjectId attdefId)
        {
            AttributeDefinition definition = Database.ObjectFromId(attdefId) as AttributeDefinition;
            if (definition == null)
            {
                throw new Runtime.Exception(ErrorStatus.WrongObjectType);
            }
            AttributeReference attribute = new AttributeReference();
            attribute.Tag = definition.Tag;
            attribute.Position = definition.Position;
            int index = m_attributes.FindIndex(a => a.Key == attdefId);
            attribute.TextString = index >= 0 ? m_attributes[index].Value : definition.TextString;
            return attribute;
        }

        public void SetBlockAttribute(ObjectId attdefId, AttributeReference attribute)
        {
            AssertWriteEnabled();
            if (!(Database.ObjectFromId(attdefId) is AttributeDefinition) || attribute == null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            m_attributes.RemoveAll(a => a.Key == attdefId);
            m_attributes.Add(new KeyValuePair<ObjectId, string>(attdefId, attribute.TextString));
        }

        internal override string DxfName
        {
            get { return "MULTILEADER"; }
        }

        internal override Point3d HandlePickPoint
        {
            get { return m_blockPosition; }
        }
    }
}

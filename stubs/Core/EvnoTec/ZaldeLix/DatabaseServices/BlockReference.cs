// Stand-in for the host's drawing database: a block reference (insert): the block's entities
// placed at a position, scaled and turned about Z, with the reference's own attributes.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class BlockReference : Entity
    {
        private const int MaximumNesting = 32;

        private Point3d m_position;
        private ObjectId m_blockTableRecord;
        private Scale3d m_scale = new Scale3d(1.0);
        private double m_rotation;
        private List<ObjectId> m_attributes = new List<ObjectId>();
        private List<KeyValuePair<string, string>> m_dynamicValues = new List<KeyValuePair<string, string>>();

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            m_position = position;
            m_blockTableRecord = blockTableRecord;
        }

        public Point3d Position
        {
            get { return m_position; }
            set
            {
                AssertWriteEnabled();
                m_position = value;
            }
        }

        public ObjectId BlockTableRecord
        {
            get { return m_blockTableRecord; }
            set
            {
                AssertWriteEnabled();
                if (!(Database.ObjectFromId(value) is BlockTableRecord))
                {
                    throw new Runtime.Exception(ErrorStatus.WrongObjectType);
                }
                m_blockTableRecord = value;
            }
        }

        /// <summary>
        /// The name of the block referenced.
        /// </summary>
        public string Name
        {
            get
            {
                BlockTableRecord block = Database.ObjectFromId(m_blockTableRecord) as BlockTableRecord;
                return block == null ? "" : block.Name;
            }
        }

        /// <summary>
        /// No scale factor may be 0.
        /// </summary>
        public Scale3d ScaleFactors
        {
            get { return m_scale; }
            set
            {
                AssertWriteEnabled();
                if (value.X == 0.0 || value.Y == 0.0 || value.Z == 0.0)
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                m_scale = value;
            }
        }

        /// <summary>
        /// In radians, counterclockwise about Z.
        /// </summary>
        [UnitType(UnitType.Angle)]
        public double Rotation
        {
            get { return m_rotation; }
            set
            {
                AssertWriteEnabled();
                m_rotation = value;
            }
        }

        public Vector3d Normal
        {
            get { return new Vector3d(0.0, 0.0, 1.0); }
        }

        /// <summary>
        /// From the block's coordinates to the coordinates the reference lies in: the block's origin
        /// moves to the position, after the scaling and the rotation.
        /// </summary>
        public Matrix3d BlockTransform
        {
            get
            {
                BlockTableRecord block = Database.ObjectFromId(m_blockTableRecord) as BlockTableRecord;
                Point3d origin = block == null ? Point3d.Origin : block.Origin;
                double cos = Math.Cos(m_rotation);
                double sin = Math.Sin(m_rotation);
                double[] m =
                {
                    cos * m_scale.X, -sin * m_scale.Y, 0.0, 0.0,
                    sin * m_scale.X, cos * m_scale.Y, 0.0, 0.0,
                    0.0, 0.0, m_scale.Z, 0.0,
                    0.0, 0.0, 0.0, 1.0
                };
                double tx = m[0] * origin.X + m[1] * origin.Y + m[2] * origin.Z;
                double ty = m[4] * origin.X + m[5] * origin.Y + m[6] * origin.Z;
                double tz = m[8] * origin.X + m[9] * origin.Y + m[10] * origin.Z;
                m[3] = m_position.X - tx;
                m[7] = m_position.Y - ty;
                m[11] = m_position.Z - tz;
                return new Matrix3d(m);
            }
        }

        /// <summary>
        /// The ids of the reference's attribute references.
        /// </summary>
        public AttributeCollection AttributeCollection
        {
            get { return new AttributeCollection(this); }
        }

        /// <summary>
        /// The block referenced is a dynamic block (it defines dynamic properties).
        /// </summary>
        public bool IsDynamicBlock
        {
            get
            {
                BlockTableRecord block = Database.ObjectFromId(m_blockTableRecord) as BlockTableRecord;
                return block != null && block.IsDynamicBlock;
            }
        }

        /// <summary>
        /// The dynamic block the reference shows. The host keeps a dynamic reference on the block
        /// itself (no anonymous copy), so this is the block referenced.
        /// </summary>
        public ObjectId DynamicBlockTableRecord
        {
            get { return m_blockTableRecord; }
        }

        /// <summary>
        /// The dynamic properties of the reference, in the order the block defines them; empty for
        /// a reference of a block that is not dynamic.
        /// </summary>
        public DynamicBlockReferencePropertyCollection DynamicBlockReferencePropertyCollection
        {
            get
            {
                List<DynamicBlockReferenceProperty> properties = new List<DynamicBlockReferenceProperty>();
                BlockTableRecord block = Database.ObjectFromId(m_blockTableRecord) as BlockTableRecord;
                if (block != null)
                {
                    foreach (DynamicPropertyDefinition definition in block.DynamicProperties)
                    {
                        properties.Add(new DynamicBlockReferenceProperty(this, definition));
                    }
                }
                return new DynamicBlockReferencePropertyCollection(properties);
            }
        }

        internal bool TryGetDynamicValue(string name, out string value)
        {
            int index = m_dynamicValues.FindIndex(v => string.Equals(v.Key, name, StringComparison.OrdinalIgnoreCase));
            value = index >= 0 ? m_dynamicValues[index].Value : null;
            return index >= 0;
        }

        /// <summary>
        /// Sets the reference's own value of the dynamic property, without the checks of the
        /// property's Value, as the drawing file's reader does.
        /// </summary>
        internal void SetDynamicValue(string name, string value)
        {
            m_dynamicValues.RemoveAll(v => string.Equals(v.Key, name, StringComparison.OrdinalIgnoreCase));
            m_dynamicValues.Add(new KeyValuePair<string, string>(name, value));
        }

        internal List<ObjectId> AttributeIds
        {
            get { return m_attributes; }
        }

        internal override string DxfName
        {
            get { return "INSERT"; }
        }

        internal override Point3d HandlePickPoint
        {
            get { return m_position; }
        }

        /// <summary>
        /// The block's entities under the block transform, then the attributes.
        /// </summary>
        internal override void GetCurves(List<HostCurve> curves, Matrix3d transform)
        {
            GetCurves(curves, transform, 0);
        }

        private void GetCurves(List<HostCurve> curves, Matrix3d transform, int depth)
        {
            BlockTableRecord block = Database.ObjectFromId(m_blockTableRecord) as BlockTableRecord;
            if (block != null && depth < MaximumNesting)
            {
                Matrix3d inner = transform * BlockTransform;
                foreach (Entity entity in block.Entities())
                {
                    if (entity is AttributeDefinition)
                    {
                        continue;
                    }
                    BlockReference reference = entity as BlockReference;
                    if (reference != null)
                    {
                        reference.GetCurves(curves, inner, depth + 1);
                    }
                    else
                    {
                        entity.GetCurves(curves, inner);
                    }
                }
            }
            foreach (AttributeReference attribute in Attributes())
            {
                attribute.GetCurves(curves, transform);
            }
        }

        /// <summary>
        /// The attribute references not erased, in order.
        /// </summary>
        internal IEnumerable<AttributeReference> Attributes()
        {
            foreach (ObjectId id in m_attributes.ToArray())
            {
                AttributeReference attribute = Database.ObjectFromId(id) as AttributeReference;
                if (attribute != null && !attribute.IsErased)
                {
                    yield return attribute;
                }
            }
        }

        /// <summary>
        /// 2 block name, 10 position, 41 42 43 scale factors, 50 rotation in degrees, 66 1 when the
        /// reference has attributes.
        /// </summary>
        internal override void AddDxfValues(List<TypedValue> values)
        {
            base.AddDxfValues(values);
            values.Add(new TypedValue(2, Name));
            values.Add(new TypedValue(10, m_position));
            values.Add(new TypedValue(41, m_scale.X));
            values.Add(new TypedValue(42, m_scale.Y));
            values.Add(new TypedValue(43, m_scale.Z));
            values.Add(new TypedValue(50, m_rotation * 180.0 / Math.PI));
            values.Add(new TypedValue(66, (short)(m_attributes.Count > 0 ? 1 : 0)));
        }
    }
}

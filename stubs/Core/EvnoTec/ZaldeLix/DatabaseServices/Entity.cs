// Stand-in for the host's drawing database: the base of the objects drawn in a drawing. Each has
// a layer, a color and a linetype; its geometry, as lines and circles, is what the CAD picks and
// selects by.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class Entity : DBObject
    {
        private string m_layer;
        private Color m_color = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        private string m_linetype = "ByLayer";
        private double m_linetypeScale = 1.0;
        private bool m_visible = true;
        private List<HyperLink> m_hyperlinks = new List<HyperLink>();

        protected Entity()
        {
        }

        /// <summary>
        /// Wraps the native entity at the pointer; with autoDelete the wrapper frees it when
        /// disposed.
        /// </summary>
        protected internal Entity(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// The layer's name; an entity added to a database without one goes on the database's
        /// current layer. In a database, the layer must exist.
        /// </summary>
        public string Layer
        {
            get { return m_layer ?? "0"; }
            set
            {
                AssertWriteEnabled();
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (Database != null)
                {
                    LayerTableRecord layer = Database.FindLayer(value);
                    if (layer == null)
                    {
                        throw new Runtime.Exception(ErrorStatus.InvalidInput, "No layer named " + value);
                    }
                    value = layer.Name;
                }
                m_layer = value;
            }
        }

        /// <summary>
        /// The layer's record; null while the entity is in no database.
        /// </summary>
        public ObjectId LayerId
        {
            get
            {
                LayerTableRecord layer = Database == null ? null : Database.FindLayer(Layer);
                return layer == null ? ObjectId.Null : layer.ObjectId;
            }
            set
            {
                LayerTableRecord layer = Database.ObjectFromId(value) as LayerTableRecord;
                if (layer == null)
                {
                    throw new Runtime.Exception(ErrorStatus.WrongObjectType);
                }
                Layer = layer.Name;
            }
        }

        public Color Color
        {
            get { return m_color; }
            set
            {
                AssertWriteEnabled();
                m_color = value ?? throw new ArgumentNullException("value");
            }
        }

        /// <summary>
        /// 256 for ByLayer, 0 for ByBlock, 1-255 for a palette color.
        /// </summary>
        public int ColorIndex
        {
            get { return m_color.ColorIndex; }
            set
            {
                Color = value == 256 ? Color.FromColorIndex(ColorMethod.ByLayer, 256) : value == 0 ? Color.FromColorIndex(ColorMethod.ByBlock, 0) : Color.FromColorIndex(ColorMethod.ByAci, (short)value);
            }
        }

        public string Linetype
        {
            get { return m_linetype; }
            set
            {
                AssertWriteEnabled();
                m_linetype = value ?? throw new ArgumentNullException("value");
            }
        }

        public double LinetypeScale
        {
            get { return m_linetypeScale; }
            set
            {
                AssertWriteEnabled();
                m_linetypeScale = value;
            }
        }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                AssertWriteEnabled();
                m_visible = value;
            }
        }

        /// <summary>
        /// The block table record that holds the entity.
        /// </summary>
        public ObjectId BlockId
        {
            get { return Database.ObjectFromId(OwnerId) is BlockTableRecord ? OwnerId : ObjectId.Null; }
        }

        public string BlockName
        {
            get
            {
                BlockTableRecord block = Database.ObjectFromId(OwnerId) as BlockTableRecord;
                return block == null ? "" : block.Name;
            }
        }

        /// <summary>
        /// The box around the entity's geometry.
        /// </summary>
        public Extents3d GeometricExtents
        {
            get
            {
                List<HostCurve> curves = new List<HostCurve>();
                GetCurves(curves, Matrix3d.Identity);
                if (curves.Count == 0)
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidExtents);
                }
                return HostCurve.Extents(curves);
            }
        }

        /// <summary>
        /// The entity's hyperlinks; changing the collection changes the entity.
        /// </summary>
        public HyperLinkCollection Hyperlinks
        {
            get { return new HyperLinkCollection(m_hyperlinks); }
        }

        #region the host's side
        /// <summary>
        /// Sets the layer without the checks of Layer, as the drawing file's reader and the
        /// database do.
        /// </summary>
        internal void SetLayerName(string layer)
        {
            m_layer = layer;
        }

        internal bool HasLayer
        {
            get { return m_layer != null; }
        }

        /// <summary>
        /// The entity's geometry, transformed by the transform, as the CAD picks and selects it;
        /// kinds the host does not know have none.
        /// </summary>
        internal virtual void GetCurves(List<HostCurve> curves, Matrix3d transform)
        {
        }

        /// <summary>
        /// The point reported as picked when the entity is picked by its handle.
        /// </summary>
        internal virtual Point3d HandlePickPoint
        {
            get { return Point3d.Origin; }
        }

        /// <summary>
        /// 8 layer, 62 color index, 6 linetype, 60 invisible (1), then each kind's own codes.
        /// </summary>
        internal override void AddDxfValues(List<TypedValue> values)
        {
            base.AddDxfValues(values);
            values.Add(new TypedValue(8, Layer));
            values.Add(new TypedValue(62, (short)ColorIndex));
            values.Add(new TypedValue(6, m_linetype));
            values.Add(new TypedValue(60, (short)(m_visible ? 0 : 1)));
        }
        #endregion
    }
}

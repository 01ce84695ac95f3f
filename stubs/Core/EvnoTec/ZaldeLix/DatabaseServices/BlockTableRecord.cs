// Stand-in for the host's drawing database: a block definition, model space or paper space: the
// entities it holds, in the order they were added, and the origin its references place it by.
using System;
using System.Collections;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public static readonly string ModelSpace = "*Model_Space";
        public static readonly string PaperSpace = "*Paper_Space";

        private Point3d m_origin;
        private string m_comments = "";
        private List<ObjectId> m_entities = new List<ObjectId>();
        private List<DynamicPropertyDefinition> m_dynamicProperties = new List<DynamicPropertyDefinition>();
        private string m_pathName = "";
        private Database m_xrefDatabase;

        public BlockTableRecord()
        {
        }

        public Point3d Origin
        {
            get { return m_origin; }
            set
            {
                AssertWriteEnabled();
                m_origin = value;
            }
        }

        public string Comments
        {
            get { return m_comments; }
            set
            {
                AssertWriteEnabled();
                m_comments = value ?? "";
            }
        }

        /// <summary>
        /// Model space and the paper spaces.
        /// </summary>
        public bool IsLayout
        {
            get { return IsLayoutName(Name); }
        }

        /// <summary>
        /// A block whose name the CAD made up ("*U1").
        /// </summary>
        public bool IsAnonymous
        {
            get { return Name.StartsWith("*", StringComparison.Ordinal) && !IsLayout; }
        }

        /// <summary>
        /// An external reference: the block shows the model space of the drawing at PathName.
        /// </summary>
        public bool IsFromExternalReference
        {
            get { return m_pathName.Length > 0; }
        }

        /// <summary>
        /// The file of an external reference; empty for a block of this drawing.
        /// </summary>
        public string PathName
        {
            get { return m_pathName; }
        }

        /// <summary>
        /// The external reference's drawing was found and read.
        /// </summary>
        public bool IsResolved
        {
            get { return m_xrefDatabase != null; }
        }

        public bool IsUnloaded
        {
            get { return IsFromExternalReference && m_xrefDatabase == null; }
        }

        /// <summary>
        /// A block that came with an external reference ("SITE|DOOR").
        /// </summary>
        public bool IsDependent
        {
            get { return Name.IndexOf('|') >= 0; }
        }

        /// <summary>
        /// The database of the external reference's drawing; null for a block that is none, or
        /// one whose drawing was not found.
        /// </summary>
        public Database GetXrefDatabase(bool includeUnresolved)
        {
            return m_xrefDatabase;
        }

        /// <summary>
        /// A block with dynamic properties.
        /// </summary>
        public bool IsDynamicBlock
        {
            get { return m_dynamicProperties.Count > 0; }
        }

        /// <summary>
        /// The host keeps no preview images of blocks.
        /// </summary>
        public bool HasPreviewIcon
        {
            get { return false; }
        }

        public System.Drawing.Bitmap PreviewIcon
        {
            get { return null; }
        }

        public bool HasAttributeDefinitions
        {
            get
            {
                foreach (Entity entity in Entities())
                {
                    if (entity is AttributeDefinition)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Adds the entity to the block's database, owned by the block; the block must be in a
        /// database and open for write, and the entity in none.
        /// </summary>
        public ObjectId AppendEntity(Entity entity)
        {
            AssertWriteEnabled();
            if (Database == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            if (entity.Database != null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput, "The entity is in a database already");
            }
            return AddEntity(entity);
        }

        public BlockTableRecordEnumerator GetEnumerator()
        {
            return new BlockTableRecordEnumerator(m_entities.FindAll(id => !id.IsErased));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The references of this block anywhere in its database (model space, paper space, other
        /// blocks), not erased, in the order they were added. Every reference names its block
        /// directly, so directOnly and forceValidity change nothing.
        /// </summary>
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            if (Database == null)
            {
                return ids;
            }
            foreach (DBObject obj in Database.Objects())
            {
                BlockReference reference = obj as BlockReference;
                if (reference != null && !reference.IsErased && reference.BlockTableRecord == ObjectId && !ids.Contains(reference.ObjectId))
                {
                    ids.Add(reference.ObjectId);
                }
            }
            return ids;
        }

        internal override string DxfName
        {
            get { return "BLOCK_RECORD"; }
        }

        internal List<DynamicPropertyDefinition> DynamicProperties
        {
            get { return m_dynamicProperties; }
        }

        /// <summary>
        /// Makes the block an external reference to the file, whose drawing is the database given
        /// (null when the file was not found).
        /// </summary>
        internal void SetXref(string pathName, Database xrefDatabase)
        {
            m_pathName = pathName ?? "";
            m_xrefDatabase = xrefDatabase;
        }

        internal static bool IsLayoutName(string name)
        {
            return string.Equals(name, ModelSpace, StringComparison.OrdinalIgnoreCase) || name.StartsWith(PaperSpace, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Adds the entity under the handle (0 for the next one), without the checks of
        /// AppendEntity.
        /// </summary>
        internal ObjectId AddEntity(Entity entity, long handle = 0)
        {
            ObjectId id = Database.AddObject(entity, ObjectId, handle);
            m_entities.Add(id);
            return id;
        }

        /// <summary>
        /// The entities not erased, in order.
        /// </summary>
        internal IEnumerable<Entity> Entities()
        {
            foreach (ObjectId id in m_entities.ToArray())
            {
                Entity entity = Database.ObjectFromId(id) as Entity;
                if (entity != null && !entity.IsErased)
                {
                    yield return entity;
                }
            }
        }
    }
}

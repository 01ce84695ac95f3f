// Stand-in for the host's drawing database: one drawing's database. It holds its objects by handle
// (each object added gets the next handle), the block table (with model space and paper space) and
// the layer table (with layer "0"), and its transaction manager. HostDrawingFile reads and writes
// it in the drawing file's format.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class Database : RXObject
    {
        private static readonly Dictionary<IntPtr, DBObject> s_objectsById = new Dictionary<IntPtr, DBObject>();

        private readonly SortedDictionary<long, DBObject> m_objects = new SortedDictionary<long, DBObject>();
        private readonly HostTransactionManager m_transactions;
        private long m_handseed = 1;
        private ObjectId m_blockTableId;
        private ObjectId m_layerTableId;
        private ObjectId m_clayer;
        private string m_filename = "";

        /// <summary>
        /// With buildDefaultDrawing the database has its tables, model space, paper space and layer
        /// "0"; without, it is empty until a drawing is read into it. noDocument tells a database
        /// that no document will show.
        /// </summary>
        public unsafe Database(bool buildDefaultDrawing, bool noDocument)
        {
            Attach((IntPtr)NativeHeap.Alloc(this, 8), true);
            m_transactions = new HostTransactionManager(this);
            if (buildDefaultDrawing)
            {
                BuildDefaultDrawing();
            }
        }

        public ObjectId BlockTableId
        {
            get { return m_blockTableId; }
        }

        public ObjectId LayerTableId
        {
            get { return m_layerTableId; }
        }

        /// <summary>
        /// The current layer, which entities added without a layer go on.
        /// </summary>
        public ObjectId Clayer
        {
            get { return m_clayer; }
            set
            {
                if (!(ObjectFromId(value) is LayerTableRecord) || value.Database != this)
                {
                    throw new Runtime.Exception(ErrorStatus.WrongObjectType);
                }
                m_clayer = value;
            }
        }

        /// <summary>
        /// Model space, where the drawing's entities are.
        /// </summary>
        public ObjectId CurrentSpaceId
        {
            get { return ModelSpace == null ? ObjectId.Null : ModelSpace.ObjectId; }
        }

        /// <summary>
        /// The file the drawing was read from or last written to; empty for a new drawing.
        /// </summary>
        public string Filename
        {
            get { return m_filename; }
            internal set { m_filename = value ?? ""; }
        }

        /// <summary>
        /// The next handle an added object gets.
        /// </summary>
        public Handle Handseed
        {
            get { return new Handle(m_handseed); }
        }

        public unsafe TransactionManager TransactionManager
        {
            get { return new TransactionManager((IntPtr)m_transactions.Native, false); }
        }

        /// <summary>
        /// The id of the object with the handle; without createIfNotFound a handle no object has
        /// throws, with it gives a null id.
        /// </summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle objHandle, int identifier)
        {
            ObjectId id;
            if (TryGetObjectId(objHandle, out id))
            {
                return id;
            }
            if (!createIfNotFound)
            {
                throw new Runtime.Exception(ErrorStatus.KeyNotFound, objHandle.ToString());
            }
            return ObjectId.Null;
        }

        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            DBObject obj;
            id = m_objects.TryGetValue(handle.Value, out obj) ? obj.ObjectId : ObjectId.Null;
            return !id.IsNull;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(m_filename) ? base.ToString() : m_filename;
        }

        #region the host's side
        /// <summary>
        /// The object an id names, in any database; null for a null id or one no database made.
        /// </summary>
        internal static DBObject ObjectFromId(ObjectId id)
        {
            DBObject obj;
            return id.IsNull || !s_objectsById.TryGetValue(id.OldIdPtr, out obj) ? null : obj;
        }

        internal HostTransactionManager TransactionState
        {
            get { return m_transactions; }
        }

        internal BlockTable BlockTable
        {
            get { return ObjectFromId(m_blockTableId) as BlockTable; }
        }

        internal LayerTable LayerTable
        {
            get { return ObjectFromId(m_layerTableId) as LayerTable; }
        }

        internal BlockTableRecord ModelSpace
        {
            get { return FindBlock(BlockTableRecord.ModelSpace); }
        }

        internal BlockTableRecord FindBlock(string name)
        {
            BlockTable table = BlockTable;
            return table == null ? null : ObjectFromId(table.Find(name)) as BlockTableRecord;
        }

        internal LayerTableRecord FindLayer(string name)
        {
            LayerTable table = LayerTable;
            return table == null ? null : ObjectFromId(table.Find(name)) as LayerTableRecord;
        }

        /// <summary>
        /// Objects added from now on get handles from this one up.
        /// </summary>
        internal void SetHandseed(long handseed)
        {
            m_handseed = Math.Max(m_handseed, handseed);
        }

        /// <summary>
        /// Adds the object, owned by the owner, under the next handle; an entity without a layer
        /// goes on the current layer. The transaction that is open, if any, has the object as new
        /// and open for write, as one just created is.
        /// </summary>
        internal ObjectId AddObject(DBObject obj, ObjectId ownerId)
        {
            return AddObject(obj, ownerId, 0);
        }

        /// <summary>
        /// Adds the object under the handle given, which must be new in the database; 0 takes the
        /// next handle.
        /// </summary>
        internal unsafe ObjectId AddObject(DBObject obj, ObjectId ownerId, long handle)
        {
            if (handle == 0)
            {
                handle = m_handseed;
            }
            if (m_objects.ContainsKey(handle))
            {
                throw new Runtime.Exception(ErrorStatus.DuplicateKey, "Handle " + new Handle(handle) + " is in use");
            }
            ObjectId id = new ObjectId((IntPtr)NativeHeap.Alloc(obj, 8));
            s_objectsById.Add(id.OldIdPtr, obj);
            obj.SetResident(this, id, new Handle(handle), ownerId);
            m_objects.Add(handle, obj);
            m_handseed = Math.Max(m_handseed, handle + 1);
            Entity entity = obj as Entity;
            if (entity != null && !entity.HasLayer)
            {
                LayerTableRecord layer = ObjectFromId(m_clayer) as LayerTableRecord;
                entity.SetLayerName(layer == null ? "0" : layer.Name);
            }
            m_transactions.Added(obj);
            return id;
        }

        /// <summary>
        /// Takes an added object out again, as an aborted transaction does.
        /// </summary>
        internal void RemoveObject(DBObject obj)
        {
            m_objects.Remove(obj.Handle.Value);
            obj.SetRemoved();
        }

        /// <summary>
        /// Every object, erased or not, in handle order.
        /// </summary>
        internal List<DBObject> Objects()
        {
            return new List<DBObject>(m_objects.Values);
        }

        /// <summary>
        /// The block table with model space and paper space, and the layer table with layer "0",
        /// which becomes the current layer.
        /// </summary>
        internal void BuildDefaultDrawing()
        {
            CreateTables();
            foreach (string name in new string[] { BlockTableRecord.ModelSpace, BlockTableRecord.PaperSpace })
            {
                BlockTableRecord space = new BlockTableRecord();
                space.SetName(name);
                BlockTable.AddRecord(space);
            }
            LayerTableRecord layer0 = new LayerTableRecord();
            layer0.SetName("0");
            m_clayer = LayerTable.AddRecord(layer0);
        }

        /// <summary>
        /// The empty block and layer tables.
        /// </summary>
        internal void CreateTables()
        {
            m_blockTableId = AddObject(new BlockTable(), ObjectId.Null);
            m_layerTableId = AddObject(new LayerTable(), ObjectId.Null);
        }

        /// <summary>
        /// Makes the layer current, without the checks of Clayer.
        /// </summary>
        internal void SetClayer(ObjectId layer)
        {
            m_clayer = layer;
        }
        #endregion
    }
}

// Stand-in for the host's drawing database: one drawing's database. It holds its objects by handle
// (each object added gets the next handle), the block table (with model space and paper space) and
// the layer table (with layer "0"), and its transaction manager. HostDrawingFile reads and writes
// it in the drawing file's format. It tells of objects modified (committed after an open for write).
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
        private ObjectId m_namedObjectsDictionaryId;
        private ObjectId m_tableStyleDictionaryId;
        private ObjectId m_tablestyle;
        private UnitsValue m_insunits = UnitsValue.Undefined;
        private int m_lunits = 2;
        private int m_luprec = 4;
        private int m_aunits;
        private int m_auprec;
        private byte m_lightingUnits;
        private TimeSpan m_tdindwg = TimeSpan.Zero;
        private DatabaseSummaryInfo m_summaryInfo = new DatabaseSummaryInfo();
        private int m_dxEval;
        private string m_fingerprintGuid = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";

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

        /// <summary>
        /// An object opened for write was committed (its outermost transaction ended with Commit).
        /// </summary>
        public event ObjectEventHandler ObjectModified;

        internal void OnObjectModified(DBObject obj)
        {
            ObjectModified?.Invoke(this, new ObjectEventArgs(obj));
        }

        /// <summary>
        /// DBMOD: 1 once a committed transaction changed objects; saving the drawing clears it.
        /// </summary>
        internal short Dbmod { get; set; }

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
                throw new Runtime.Exception(ErrorStatus.UnknownHandle, objHandle.ToString());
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

        /// <summary>
        /// Reads the drawing file into this database, which must have been made without its
        /// default drawing. The file is opened with the sharing given, so that a file another
        /// program holds as the sharing forbids is not read; a missing file throws FileNotFound, a
        /// file not in the drawing format UnableToParseFile.
        /// </summary>
        public void ReadDwgFile(string fileName, System.IO.FileShare shareMode, bool allowCPConversion, string password)
        {
            if (!m_blockTableId.IsNull)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput, "The database holds a drawing already");
            }
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName))
            {
                throw new Runtime.Exception(ErrorStatus.FileNotFound, fileName);
            }
            try
            {
                using (new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, shareMode))
                {
                }
            }
            catch (System.IO.IOException e)
            {
                throw new Runtime.Exception(ErrorStatus.FileAccessErr, e.Message);
            }
            try
            {
                HostDrawingFile.Read(this, fileName);
            }
            catch (HostDrawingFile.FormatException e)
            {
                throw new Runtime.Exception(ErrorStatus.UnableToParseFile, e.Message);
            }
        }

        /// <summary>
        /// The dictionary of the drawing's named objects (the table style dictionary, ...).
        /// </summary>
        public ObjectId NamedObjectsDictionaryId
        {
            get { return m_namedObjectsDictionaryId; }
        }

        /// <summary>
        /// The dictionary of the table styles, by name; it has "Standard".
        /// </summary>
        public ObjectId TableStyleDictionaryId
        {
            get { return m_tableStyleDictionaryId; }
        }

        /// <summary>
        /// The current table style (CTABLESTYLE).
        /// </summary>
        public ObjectId Tablestyle
        {
            get { return m_tablestyle; }
            set
            {
                if (!(ObjectFromId(value) is TableStyle) || value.Database != this)
                {
                    throw new Runtime.Exception(ErrorStatus.WrongObjectType);
                }
                m_tablestyle = value;
            }
        }

        /// <summary>
        /// The units the drawing's coordinates are in (INSUNITS).
        /// </summary>
        public UnitsValue Insunits
        {
            get { return m_insunits; }
            set { m_insunits = value; }
        }

        /// <summary>
        /// The drawing's linear unit format (LUNITS, 1-5) and precision (LUPREC, 0-8).
        /// </summary>
        public int Lunits
        {
            get { return m_lunits; }
            set
            {
                if (value < 1 || value > 5)
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                m_lunits = value;
            }
        }

        public int Luprec
        {
            get { return m_luprec; }
            set
            {
                if (value < 0 || value > 8)
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                m_luprec = value;
            }
        }

        /// <summary>
        /// The drawing's angular unit format (AUNITS, 0-4) and precision (AUPREC, 0-8).
        /// </summary>
        public int Aunits
        {
            get { return m_aunits; }
            set
            {
                if (value < 0 || value > 4)
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                m_aunits = value;
            }
        }

        public int Auprec
        {
            get { return m_auprec; }
            set
            {
                if (value < 0 || value > 8)
                {
                    throw new Runtime.Exception(ErrorStatus.InvalidInput);
                }
                m_auprec = value;
            }
        }

        /// <summary>
        /// The units of lighting values (LIGHTINGUNITS: 0 generic, 1 international, 2 American).
        /// </summary>
        public byte LightingUnits
        {
            get { return m_lightingUnits; }
            set { m_lightingUnits = value; }
        }

        /// <summary>
        /// The time spent editing the drawing (TDINDWG).
        /// </summary>
        public TimeSpan Tdindwg
        {
            get { return m_tdindwg; }
        }

        /// <summary>
        /// The drawing's summary information; setting copies the one given.
        /// </summary>
        public DatabaseSummaryInfo SummaryInfo
        {
            get { return m_summaryInfo; }
            set { m_summaryInfo = value ?? new DatabaseSummaryInfo(); }
        }

        /// <summary>
        /// The drawing's geographic location object; the host's drawings carry none.
        /// </summary>
        public ObjectId GeoDataObject
        {
            get { return ObjectId.Null; }
        }

        /// <summary>
        /// When data extraction tables are evaluated (bits of DXEVAL).
        /// </summary>
        public int DxEval
        {
            get { return m_dxEval; }
            set { m_dxEval = value; }
        }

        public string FingerprintGuid
        {
            get { return m_fingerprintGuid; }
            set { m_fingerprintGuid = value ?? ""; }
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
            CreateDictionaries();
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
        /// The named objects dictionary, with the table style dictionary and its "Standard"
        /// style, which becomes the current one; made after the drawing's other objects, so that
        /// their handles stay those of a drawing without them.
        /// </summary>
        internal void CreateDictionaries()
        {
            m_namedObjectsDictionaryId = AddObject(new DBDictionary(), ObjectId.Null);
            DBDictionary named = (DBDictionary)ObjectFromId(m_namedObjectsDictionaryId);
            m_tableStyleDictionaryId = named.AddEntry("ACAD_TABLESTYLE", new DBDictionary());
            m_tablestyle = ((DBDictionary)ObjectFromId(m_tableStyleDictionaryId)).AddEntry("Standard", new TableStyle());
        }

        /// <summary>
        /// Sets the editing time, as the drawing file's reader does.
        /// </summary>
        internal void SetTdindwg(TimeSpan time)
        {
            m_tdindwg = time;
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

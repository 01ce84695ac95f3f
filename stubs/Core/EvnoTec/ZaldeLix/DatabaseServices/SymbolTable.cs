// Stand-in for the host's drawing database: a table of named records, whose names compare without
// case. Enumerating gives the ids of the records not erased, in the order they were added.
using System;
using System.Collections;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class SymbolTable : DBObject, IEnumerable
    {
        private List<ObjectId> m_records = new List<ObjectId>();

        protected SymbolTable()
        {
        }

        public bool Has(string key)
        {
            return !Find(key).IsNull;
        }

        public bool Has(ObjectId id)
        {
            return m_records.Contains(id) && !id.IsErased;
        }

        /// <summary>
        /// The record of that name; a name that is not there throws.
        /// </summary>
        public ObjectId this[string key]
        {
            get
            {
                ObjectId id = Find(key);
                if (id.IsNull)
                {
                    throw new Runtime.Exception(ErrorStatus.KeyNotFound, key);
                }
                return id;
            }
        }

        /// <summary>
        /// Adds the record to the table's database; the table must be open for write and the
        /// record's name valid and new in the table.
        /// </summary>
        public ObjectId Add(SymbolTableRecord value)
        {
            AssertWriteEnabled();
            if (Database == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            CheckRecordType(value);
            SymbolTableRecord.CheckName(value.Name);
            if (Has(value.Name))
            {
                throw new Runtime.Exception(ErrorStatus.DuplicateKey, value.Name);
            }
            return AddRecord(value);
        }

        public SymbolTableEnumerator GetEnumerator()
        {
            return new SymbolTableEnumerator(Records());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Records of other kinds do not belong in this table.
        /// </summary>
        internal abstract void CheckRecordType(SymbolTableRecord record);

        /// <summary>
        /// Adds the record under the handle (0 for the next one), without the checks of Add.
        /// </summary>
        internal ObjectId AddRecord(SymbolTableRecord record, long handle = 0)
        {
            ObjectId id = Database.AddObject(record, ObjectId, handle);
            m_records.Add(id);
            return id;
        }

        internal ObjectId Find(string name)
        {
            foreach (ObjectId id in m_records)
            {
                SymbolTableRecord record = Database.ObjectFromId(id) as SymbolTableRecord;
                if (record != null && !record.IsErased && string.Equals(record.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return id;
                }
            }
            return ObjectId.Null;
        }

        internal List<ObjectId> Records()
        {
            return m_records.FindAll(id => !id.IsErased);
        }
    }
}

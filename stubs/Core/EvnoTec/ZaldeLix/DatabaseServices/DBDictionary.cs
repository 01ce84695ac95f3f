// Stand-in for the host's drawing database: a dictionary of objects by name (keys compare without
// case); the dictionary owns the objects it holds. The named objects dictionary, the table style
// dictionary and the extension dictionaries of objects are dictionaries.
using System;
using System.Collections;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        private List<KeyValuePair<string, ObjectId>> m_entries = new List<KeyValuePair<string, ObjectId>>();

        public DBDictionary()
        {
        }

        public int Count
        {
            get { return Entries().Count; }
        }

        public bool Contains(string key)
        {
            return !Find(key).IsNull;
        }

        public bool Contains(ObjectId id)
        {
            return Entries().Exists(e => e.Value == id);
        }

        /// <summary>
        /// A key the dictionary does not hold throws KeyNotFound.
        /// </summary>
        public ObjectId GetAt(string key)
        {
            ObjectId id = Find(key);
            if (id.IsNull)
            {
                throw new Runtime.Exception(ErrorStatus.KeyNotFound, key);
            }
            return id;
        }

        /// <summary>
        /// Adds the object under the key (an object the key named before is erased) and makes the
        /// dictionary its owner; an object not yet in the database is added to it.
        /// </summary>
        public ObjectId SetAt(string key, DBObject value)
        {
            AssertWriteEnabled();
            if (Database == null)
            {
                throw new Runtime.Exception(ErrorStatus.NoDatabase);
            }
            if (string.IsNullOrEmpty(key) || value == null)
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            int index = m_entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
            {
                DBObject old = Database.ObjectFromId(m_entries[index].Value);
                if (old != null && old != value && old.Database != null)
                {
                    old.SetErased(true);
                }
                m_entries.RemoveAt(index);
            }
            ObjectId id = value.Database == null ? Database.AddObject(value, ObjectId) : value.ObjectId;
            value.SetOwner(ObjectId);
            m_entries.Add(new KeyValuePair<string, ObjectId>(key, id));
            return id;
        }

        /// <summary>
        /// Takes the entry out (the object stays in the database, owned by no one) and gives its
        /// id; a key the dictionary does not hold throws KeyNotFound.
        /// </summary>
        public ObjectId Remove(string key)
        {
            AssertWriteEnabled();
            int index = m_entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase) && !e.Value.IsErased);
            if (index < 0)
            {
                throw new Runtime.Exception(ErrorStatus.KeyNotFound, key);
            }
            ObjectId id = m_entries[index].Value;
            m_entries.RemoveAt(index);
            DBObject obj = Database.ObjectFromId(id);
            if (obj != null)
            {
                obj.SetOwner(ObjectId.Null);
            }
            return id;
        }

        public IEnumerator<DBDictionaryEntry> GetEnumerator()
        {
            foreach (KeyValuePair<string, ObjectId> entry in Entries())
            {
                yield return new DBDictionaryEntry(entry.Key, entry.Value);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal override string DxfName
        {
            get { return "DICTIONARY"; }
        }

        internal ObjectId Find(string key)
        {
            foreach (KeyValuePair<string, ObjectId> entry in Entries())
            {
                if (string.Equals(entry.Key, key, StringComparison.OrdinalIgnoreCase))
                {
                    return entry.Value;
                }
            }
            return ObjectId.Null;
        }

        /// <summary>
        /// Adds the object under the key without the checks of SetAt, as the database and the
        /// drawing file's reader do.
        /// </summary>
        internal ObjectId AddEntry(string key, DBObject value, long handle = 0)
        {
            ObjectId id = Database.AddObject(value, ObjectId, handle);
            m_entries.Add(new KeyValuePair<string, ObjectId>(key, id));
            return id;
        }

        /// <summary>
        /// The entries whose objects are not erased.
        /// </summary>
        private List<KeyValuePair<string, ObjectId>> Entries()
        {
            return m_entries.FindAll(e => !e.Value.IsErased);
        }
    }
}

// Stand-in for the host's drawing database: a named record of a symbol table (a layer, a block).
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class SymbolTableRecord : DBObject
    {
        private string m_name = "";

        protected SymbolTableRecord()
        {
        }

        /// <summary>
        /// Not empty, without any of &lt;&gt;/\":;?*|,=` (but a first "*", as in "*Model_Space"), and
        /// unique in its table (names compare without case).
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set
            {
                AssertWriteEnabled();
                CheckName(value);
                SymbolTable table = Database.ObjectFromId(OwnerId) as SymbolTable;
                if (table != null)
                {
                    ObjectId existing = table.Find(value);
                    if (!existing.IsNull && existing != ObjectId)
                    {
                        throw new Runtime.Exception(ErrorStatus.DuplicateKey);
                    }
                }
                m_name = value;
            }
        }

        /// <summary>
        /// From an external reference ("xref|name").
        /// </summary>
        public bool IsDependent
        {
            get { return m_name.IndexOf('|') >= 0; }
        }

        public bool IsResolved
        {
            get { return true; }
        }

        internal static void CheckName(string name)
        {
            if (string.IsNullOrEmpty(name) || (name.IndexOfAny("<>/\\\":;?*|,=`".ToCharArray(), 1) >= 0 || (name[0] != '*' && "<>/\\\":;?*|,=`".IndexOf(name[0]) >= 0)))
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput, "Invalid symbol name \"" + name + "\"");
            }
        }

        internal void SetName(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// 2 name.
        /// </summary>
        internal override void AddDxfValues(List<TypedValue> values)
        {
            base.AddDxfValues(values);
            values.Add(new TypedValue(2, m_name));
        }
    }
}

// Stand-in for the host's drawing database: a table style, kept in the table style dictionary
// under its name.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class TableStyle : DBObject
    {
        private string m_description = "";

        public TableStyle()
        {
        }

        /// <summary>
        /// The key the table style dictionary holds the style under.
        /// </summary>
        public string Name
        {
            get
            {
                DBDictionary owner = Database.ObjectFromId(OwnerId) as DBDictionary;
                if (owner != null)
                {
                    foreach (DBDictionaryEntry entry in owner)
                    {
                        if (entry.Value == ObjectId)
                        {
                            return entry.Key;
                        }
                    }
                }
                return "";
            }
        }

        public string Description
        {
            get { return m_description; }
            set
            {
                AssertWriteEnabled();
                m_description = value ?? "";
            }
        }

        internal override string DxfName
        {
            get { return "TABLESTYLE"; }
        }
    }
}

// Stand-in for the host's drawing database: one entry of a dictionary, its key and the id of the
// object it names.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public struct DBDictionaryEntry
    {
        public DBDictionaryEntry(string key, ObjectId value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }
        public ObjectId Value { get; }
    }
}

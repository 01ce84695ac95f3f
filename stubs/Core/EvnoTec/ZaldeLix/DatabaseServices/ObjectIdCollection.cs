// Stand-in for the host's drawing database: an ordered list of object ids.
using System.Collections.ObjectModel;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class ObjectIdCollection : Collection<ObjectId>
    {
        public ObjectIdCollection()
        {
        }

        public ObjectIdCollection(ObjectId[] ids)
        {
            foreach (ObjectId id in ids)
            {
                Add(id);
            }
        }
    }
}

// Stand-in for the host's drawing database: an ordered collection of object ids.
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class ObjectIdCollection : System.Collections.ObjectModel.Collection<ObjectId>
    {
        public ObjectIdCollection()
        {
        }

        public ObjectIdCollection(ObjectId[] ids)
            : base(new List<ObjectId>(ids))
        {
        }
    }
}

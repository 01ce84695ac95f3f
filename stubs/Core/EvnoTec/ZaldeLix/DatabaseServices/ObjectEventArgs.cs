// Stand-in for the host's DatabaseServices library: the arguments of a database object's notification.
using System;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(DBObject dbObject)
        {
            DBObject = dbObject;
        }

        public DBObject DBObject { get; private set; }
    }
}

// Stand-in for the host's drawing database: the services the host application provides to it.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public abstract class HostApplicationServices
    {
        private static HostApplicationServices s_current;

        public static HostApplicationServices Current
        {
            get { return s_current; }
            set { s_current = value; }
        }

        /// <summary>
        /// The registry key, under HKEY_CURRENT_USER, below which the product keeps its settings.
        /// </summary>
        public virtual string UserRegistryProductRootKey
        {
            get { return @"Software\EvnoTec\ZaldeLix"; }
        }

        private static Database s_workingDatabase;

        /// <summary>
        /// The database commands work on: the host sets the active document's when a document
        /// becomes active.
        /// </summary>
        public static Database WorkingDatabase
        {
            get { return s_workingDatabase; }
            set { s_workingDatabase = value; }
        }
    }
}

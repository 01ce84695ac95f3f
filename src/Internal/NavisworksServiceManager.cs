/*
 * Exposes a static Navisworks host service that is created lazily on first read and can be
 * replaced by callers.
 */
using EvnoTec.ZaldeLix.GraphicsInterface;

namespace EvnoTec.ZaldeLix.Internal
{
    public class NavisworksServiceManager
    {
        public NavisworksServiceManager()
        { }

        /// <summary>
        /// A static property to get the host service instance.
        /// </summary>
        public static INavisworksService Host
        {
            get
            {
                // On the first get with no host set, a ZcNavisworksService is created; assigning
                // null makes the next get create a fresh one.
                if (mHost == null)
                    mHost = new ZcNavisworksService();
                return mHost;
            }
            set
            {
                mHost = value;
            }
        }
        static INavisworksService mHost = null;
    }
}

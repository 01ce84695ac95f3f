/*
 * Declares static entry points for starting, ending and cancelling a download service and
 * extracting its results, plus a static GCHandle that starts unallocated.
 */
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Internal
{
    public class MLibDownloadUtils
    {
        public MLibDownloadUtils()
        {

        }

        public static void BeginToExtract()
        {
        }

        public static void CancelDownloadJob()
        {
        }

        public static void DownloadServicEndUp()
        {
        }

        public static void DownloadServiceStartUp()
        {
        }

        static GCHandle gchDownloadService = new GCHandle();
    }
}

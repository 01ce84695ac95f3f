/*
 * Holds a single static ICloudPrintingService. Reading Host loads ZcCloudPrinting.dll when no host
 * is set and the module is not yet loaded, then returns m_host, which stays null unless something
 * has assigned Host.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class CloudPrintingServiceManager
    {
        private static ICloudPrintingService m_host = null;

        public static ICloudPrintingService Host
        {
            get
            {
                if (null == m_host && !EvnoTec.ZaldeLix.Runtime.ExtensionLoader.IsLoaded("ZcCloudPrinting.dll"))
                {
                    EvnoTec.ZaldeLix.Runtime.ExtensionLoader.Load("ZcCloudPrinting.dll");
                }
                return m_host;
            }
            set
            {
                m_host = value;
            }
        }
    }
}

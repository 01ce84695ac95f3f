using System;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// The documents the host lists as recently used; one instance for the process.
    /// </summary>
    public sealed class RecentDocumentCollection
    {
        private static RecentDocumentCollection s_instance;

        private RecentDocumentCollection()
        {
        }

        public static RecentDocumentCollection Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new RecentDocumentCollection();
                }
                return s_instance;
            }
        }
    }
}

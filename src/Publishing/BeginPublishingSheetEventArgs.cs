using System;
using EvnoTec.ZaldeLix.PlottingServices;

namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// Carries the entry of the sheet about to be published.
    /// </summary>
    public class BeginPublishingSheetEventArgs : EventArgs
    {
        private DsdEntry m_dsdEntry;

        internal BeginPublishingSheetEventArgs(DsdEntry dsdEntry)
        {
            m_dsdEntry = dsdEntry;
        }

        public DsdEntry DsdEntry
        {
            get
            {
                return m_dsdEntry;
            }
        }
    }
}

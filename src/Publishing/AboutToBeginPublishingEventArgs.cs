using System;
using System.Collections;
using EvnoTec.ZaldeLix.PlottingServices;

namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// Carries the description of the job about to be published, and reads the private sections
    /// applications stored in it.
    /// </summary>
    public class AboutToBeginPublishingEventArgs : EventArgs
    {
        private DsdData m_dsdData;

        internal AboutToBeginPublishingEventArgs(DsdData dsdData)
        {
            m_dsdData = dsdData;
        }

        public DsdData DsdData
        {
            get
            {
                return m_dsdData;
            }
        }

        /// <summary>
        /// The name/value pairs of the named private section of the job description, as strings;
        /// empty when the section was never written.
        /// </summary>
        public unsafe IDictionaryEnumerator ReadPrivateSection(string sectionName)
        {
            string[] names;
            string[] values;
            NativeMethods.ReadPrivateSection(m_dsdData.GetImpObj(), sectionName, out names, out values);
            Hashtable section = new Hashtable(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                section[names[i]] = values[i];
            }
            return section.GetEnumerator();
        }
    }
}

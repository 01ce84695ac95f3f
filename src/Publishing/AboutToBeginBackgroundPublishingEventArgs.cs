using System;
using System.Collections;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.PlottingServices;

namespace EvnoTec.ZaldeLix.Publishing
{
    /// <summary>
    /// Carries the description of the job about to be handed to background publishing, and writes
    /// private sections into it, which the background publisher reads back.
    /// </summary>
    public class AboutToBeginBackgroundPublishingEventArgs : EventArgs
    {
        private DsdData m_dsdData;

        internal AboutToBeginBackgroundPublishingEventArgs(DsdData dsdData)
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
        /// Replaces the named private section of the job description by the pairs of the
        /// enumerator; keys and values are stored as strings.
        /// </summary>
        public unsafe void WritePrivateSection(string sectionName, IDictionaryEnumerator nameValuePairs)
        {
            List<string> names = new List<string>();
            List<string> values = new List<string>();
            while (nameValuePairs.MoveNext())
            {
                names.Add(nameValuePairs.Key.ToString());
                values.Add(nameValuePairs.Value == null ? string.Empty : nameValuePairs.Value.ToString());
            }
            NativeMethods.WritePrivateSection(m_dsdData.GetImpObj(), sectionName, names.ToArray(), values.ToArray());
        }
    }
}

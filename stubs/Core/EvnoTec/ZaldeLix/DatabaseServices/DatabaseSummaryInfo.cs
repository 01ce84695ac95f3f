// Stand-in for the host's drawing database: a drawing's summary information (DWGPROPS): its
// title, subject, author, ... and its custom properties, in the order they were added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public sealed class DatabaseSummaryInfo
    {
        private readonly OrderedDictionary m_custom = new OrderedDictionary(StringComparer.OrdinalIgnoreCase);

        public string Title { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Author { get; set; } = "";
        public string Keywords { get; set; } = "";
        public string Comments { get; set; } = "";
        public string HyperlinkBase { get; set; } = "";
        public string LastSavedBy { get; set; } = "";
        public string RevisionNumber { get; set; } = "";

        /// <summary>
        /// The custom properties, keys and values as text.
        /// </summary>
        public IDictionaryEnumerator CustomProperties
        {
            get { return m_custom.GetEnumerator(); }
        }

        public int CustomPropertyCount
        {
            get { return m_custom.Count; }
        }

        /// <summary>
        /// Adds a custom property; a key the drawing has already throws DuplicateKey.
        /// </summary>
        public void AddCustomSummaryInfo(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new Runtime.Exception(ErrorStatus.InvalidInput);
            }
            if (m_custom.Contains(key))
            {
                throw new Runtime.Exception(ErrorStatus.DuplicateKey, key);
            }
            m_custom.Add(key, value ?? "");
        }

        public void SetCustomSummaryInfo(string key, string value)
        {
            if (!m_custom.Contains(key))
            {
                throw new Runtime.Exception(ErrorStatus.KeyNotFound, key);
            }
            m_custom[key] = value ?? "";
        }

        public void RemoveCustomSummaryInfo(string key)
        {
            m_custom.Remove(key);
        }
    }
}

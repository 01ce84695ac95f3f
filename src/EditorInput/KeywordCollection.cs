using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// The keywords of one prompt, in the order they are shown. Default names, by global name, the
    /// keyword an empty answer stands for.
    /// </summary>
    public sealed class KeywordCollection : IEnumerable
    {
        #region private member variables
        private List<Keyword> mKeywords;
        private string mDefault;
        private bool mbIsReadOnly;
        #endregion

        #region signatures
        public KeywordCollection()
        {
            mKeywords = new List<Keyword>();
        }

        /// <summary>
        /// Builds the keywords of a native keyword list: the local names separated by blanks, then
        /// "_" and the global names in the same order, for example "Oui Non _ Yes No". Without the
        /// "_" part each global name is its local name.
        /// </summary>
        internal unsafe KeywordCollection(char* nativeKeywordList)
            : this(new String(nativeKeywordList))
        {
        }

        internal KeywordCollection(string nativeKeywordList)
        {
            mKeywords = new List<Keyword>();
            string[] words = (nativeKeywordList ?? "").Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int separator = Array.IndexOf(words, "_");
            int localCount = separator < 0 ? words.Length : separator;
            for (int i = 0; i < localCount; i++)
            {
                string global = words[i];
                if (separator >= 0 && separator + 1 + i < words.Length)
                    global = words[separator + 1 + i];
                Add(global, words[i], words[i], true, true);
            }
        }
        #endregion

        #region public member features
        public void Add(string globalName)
        {
            Add(globalName, globalName, globalName, true, true);
        }

        public void Add(string globalName, string localName)
        {
            Add(globalName, localName, localName, true, true);
        }

        public void Add(string globalName, string localName, string displayName)
        {
            Add(globalName, localName, displayName, true, true);
        }

        /// <summary>
        /// Global and local names are single words that do not start with "_", unique in the
        /// collection regardless of case.
        /// </summary>
        public void Add(string globalName, string localName, string displayName, bool visible, bool enabled)
        {
            throwErrorIfReadOnly();
            if (!IsWord(globalName))
                throw new ArgumentException("globalName");
            if (!IsWord(localName))
                throw new ArgumentException("localName");
            foreach (Keyword existing in mKeywords)
            {
                if (string.Equals(existing.GlobalName, globalName, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(existing.LocalName, localName, StringComparison.OrdinalIgnoreCase))
                    throw new ArgumentException("A keyword with this name is already in the collection.");
            }

            Keyword keyword = new Keyword(this);
            keyword.GlobalName = globalName;
            keyword.LocalName = localName;
            keyword.DisplayName = displayName ?? localName;
            keyword.Visible = visible;
            keyword.Enabled = enabled;
            mKeywords.Add(keyword);
        }

        public void Clear()
        {
            throwErrorIfReadOnly();
            mKeywords.Clear();
            mDefault = null;
        }

        public int Count
        {
            get { return mKeywords.Count; }
        }

        public Keyword this[int index]
        {
            get { return mKeywords[index]; }
        }

        /// <summary>
        /// The global name of the default keyword, or null. It must name an enabled keyword of this
        /// collection.
        /// </summary>
        public string Default
        {
            get { return mDefault; }
            set
            {
                throwErrorIfReadOnly();
                if (!string.IsNullOrEmpty(value))
                {
                    Keyword keyword = Find(value);
                    if (keyword == null || !keyword.Enabled)
                        throw new ArgumentException("The default must be an enabled keyword of the collection.");
                }
                mDefault = value;
            }
        }

        public bool IsReadOnly
        {
            get { return mbIsReadOnly; }
        }

        public Keyword GetDefaultKeyword()
        {
            return string.IsNullOrEmpty(mDefault) ? null : Find(mDefault);
        }

        public IEnumerator GetEnumerator()
        {
            return mKeywords.GetEnumerator();
        }
        #endregion

        #region members exposed to internal
        /// <summary>
        /// The display names of the visible, enabled keywords separated by "/", as shown in
        /// brackets after a prompt.
        /// </summary>
        internal string GetDisplayString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Keyword keyword in mKeywords)
            {
                if (!keyword.Visible || !keyword.Enabled)
                    continue;
                if (sb.Length > 0)
                    sb.Append("/");
                sb.Append(keyword.DisplayName);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Locks the collection and each keyword, as for the options handed to event handlers.
        /// </summary>
        internal void SetReadOnly()
        {
            mbIsReadOnly = true;
            foreach (Keyword keyword in mKeywords)
                keyword.IsReadOnly = true;
        }

        /// <summary>
        /// The enabled keywords as a native keyword list, in the format the constructor reads.
        /// </summary>
        internal string ToNativeList()
        {
            StringBuilder locals = new StringBuilder();
            StringBuilder globals = new StringBuilder();
            foreach (Keyword keyword in mKeywords)
            {
                if (!keyword.Enabled)
                    continue;
                locals.Append(keyword.LocalName).Append(' ');
                globals.Append(' ').Append(keyword.GlobalName);
            }
            if (locals.Length == 0)
                return "";
            return locals.ToString() + "_" + globals.ToString();
        }
        #endregion

        #region private local functions
        private Keyword Find(string globalName)
        {
            foreach (Keyword keyword in mKeywords)
            {
                if (string.Equals(keyword.GlobalName, globalName, StringComparison.OrdinalIgnoreCase))
                    return keyword;
            }
            return null;
        }

        private static bool IsWord(string name)
        {
            return !string.IsNullOrEmpty(name) && name[0] != '_' && name.IndexOfAny(new char[] { ' ', '\t' }) < 0;
        }

        private void throwErrorIfReadOnly()
        {
            if (mbIsReadOnly)
                throw new InvalidOperationException();
        }
        #endregion
    }
}

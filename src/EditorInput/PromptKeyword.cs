/*
 * Defines event arguments that carry PromptKeywordOptions, and the Keyword type, whose names,
 * visibility and enabled state can be edited until the keyword is made read-only. After that,
 * every setter throws InvalidOperationException. Enabled also consults the parent
 * KeywordCollection, so a keyword must be built with the collection it belongs to.
 */
using System;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class PromptKeywordOptionsEventArgs : EventArgs
    {
        private PromptKeywordOptions mKeywordOptions;
        internal PromptKeywordOptionsEventArgs(PromptKeywordOptions keywordOptions)
        {
            mKeywordOptions = keywordOptions;
        }

        public PromptKeywordOptions Options
        {
            get
            {
                return mKeywordOptions;
            }
        }
    }
    public sealed class Keyword
    {
        private KeywordCollection mCollection;
        private string mDispName;
        private bool mbEnabled;
        private string mGlbName;
        private string mLocName;
        private bool mbIsReadonly;
        private bool mbIsVisible;
        /// <summary>
        /// A new keyword starts editable, disabled and invisible, with null display, global and
        /// local names.
        /// </summary>
        internal Keyword(KeywordCollection parentCollection)
        {
            mCollection = parentCollection;
            mbIsReadonly = false;
        }

        private void throwErrorIfReadOnly()
        {
            if (mbIsReadonly)
                throw new InvalidOperationException();
        }

        public string DisplayName
        {
            get { return mDispName; }
            set
            {
                if (mbIsReadonly)
                    throw new InvalidOperationException();
                else mDispName = value;
            }
        }

        public bool Enabled
        {
            get { return mbEnabled; }
            set
            {
                // A read-only keyword always throws here; otherwise, disabling throws only when
                // this keyword is, by reference, the collection's default keyword. Enabling is
                // always accepted.
                if ((mbIsReadonly) ||
                    (!value && (mCollection.GetDefaultKeyword() == this)))
                    throw new InvalidOperationException();
                else mbEnabled = value;
            }
        }

        public string GlobalName
        {
            get { return mGlbName; }
            set
            {
                if (mbIsReadonly)
                    throw new InvalidOperationException();
                else mGlbName = value;
            }
        }
        public bool IsReadOnly
        {
            get { return mbIsReadonly; }
            internal set
            {
                // Assigning either true or false makes the keyword read-only, and no setter turns
                // it back.
                mbIsReadonly = true;
            }
        }

        public string LocalName
        {
            get { return mLocName; }
            set
            {
                if (mbIsReadonly)
                    throw new InvalidOperationException();
                else mLocName = value;
            }
        }

        public bool Visible
        {
            get { return mbIsVisible; }
            set
            {
                if (mbIsReadonly)
                    throw new InvalidOperationException();
                else mbIsVisible = value;
            }
        }
    }
}

using System;
using System.IO;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for asking the user for a file name through the host's file dialog. Flags holds the
    /// dialog's flag bits; the subclasses give them meaning.
    /// </summary>
    public abstract class PromptFileOptions : PromptOptions
    {
        #region private member variables
        private int mFlags;
        private string mFilter;
        private string mInitialDirectory;
        private string mInitialFileName;
        private string mDialogCaption;
        #endregion

        #region signatures
        protected internal PromptFileOptions(string message)
            : base(message)
        {
            mFlags = 0;
        }
        #endregion

        #region public member features
        /// <summary>
        /// The file types offered, as "description|pattern" pairs joined by "|", for example
        /// "Drawing (*.dwg)|*.dwg|All files (*.*)|*.*".
        /// </summary>
        public string Filter
        {
            get { return mFilter; }
            set { mFilter = value; }
        }

        public string InitialDirectory
        {
            get { return mInitialDirectory; }
            set { mInitialDirectory = value; }
        }

        public string InitialFileName
        {
            get { return mInitialFileName; }
            set { mInitialFileName = value; }
        }

        /// <summary>
        /// The dialog's title; the message is used when it is not set.
        /// </summary>
        public string DialogCaption
        {
            get { return mDialogCaption; }
            set { mDialogCaption = value; }
        }
        #endregion

        #region members exposed to internal
        protected internal int Flags
        {
            get { return mFlags; }
            set { mFlags = value; }
        }

        /// <summary>
        /// The initial directory and file name make the name the dialog starts with.
        /// </summary>
        internal new PromptFileNameResult DoIt()
        {
            string defaultName = mInitialFileName ?? "";
            if (!string.IsNullOrEmpty(mInitialDirectory))
                defaultName = Path.Combine(mInitialDirectory, defaultName);
            string fileName;
            int status = Module1.zcedGetFileD(mDialogCaption ?? Message, defaultName, mFilter ?? "", mFlags, out fileName);
            if (status != (int)PromptStatus.OK)
                fileName = null;
            return new PromptFileNameResult((PromptStatus)status, fileName);
        }
        #endregion
    }
}

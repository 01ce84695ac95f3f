namespace EvnoTec.ZaldeLix.ApplicationServices
{
    using EvnoTec.ZaldeLix.Colors;
    using System;
    using EvnoTec.ZaldeLix.Geometry;
    using EvnoTec.ZaldeLix.Runtime;

    /// <summary>
    /// This class is the event argument for the 
    /// Document::BeginDocumentClose callback
    /// </summary>

    public sealed class DocumentBeginCloseEventArgs : EventArgs
    {
        /// <summary>
        /// Starts false and can only be set, never cleared. One handler's veto therefore stands
        /// whatever later handlers do.
        /// </summary>
        private bool mbIsVeto;

        #region Constructor

        /// <summary>
        /// This constructs a DocumentBeginCloseEventArgs object
        /// </summary>

        public DocumentBeginCloseEventArgs()
        {
            mbIsVeto = false;
        }
        #endregion

        #region Veto()
        /// <summary>
        /// Veto() vetoes the Document::BeginDocumentClose for this object.
        /// </summary>

        public void Veto()
        {
            // Calling it more than once has the same effect as calling it once.
            mbIsVeto = true;
        }

        #endregion

        #region IsVetoed
        /// <summary>
        /// IsVetoed is the accessor that determines if this object was Vetoed.
        /// </summary>

        internal bool IsVetoed
        {
            // Internal, so only this library reads the result, after every handler has run.
            get
            {
                return mbIsVeto;
            }
        }

        #endregion
    }
}

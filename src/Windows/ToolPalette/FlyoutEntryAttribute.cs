using System;



namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    /// <summary>
    /// Entries in an external flyout are defined using this
    /// attribute.  The attribute marks the class as one defining
    /// an entry in the flyout.  The DispId is the unique property ID
    /// in the flyout tool which should be executed when this tool is clicked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class FlyoutEntryAttribute : Attribute
    {
        #region Instance Vars

        /// <summary>
        /// Set only in the constructor, so the value never changes after the attribute is applied.
        /// </summary>
        private int m_dispid;

        #endregion

        #region Constructors
        /// <summary>
        /// construct the attribute
        /// </summary>
        /// <param name="dispatchId">property id of flyout tool's action property</param>
        public FlyoutEntryAttribute(int dispatchId)
        {
            // Any int is accepted; the id must match the action property of the flyout tool for
            // the click to run it.
            m_dispid = dispatchId;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Dispatch Id for a flyout item
        /// </summary>
        public int DispId
        {
            get { return m_dispid; }
        }
        #endregion
    }
}

using System;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The event arguments for a managed ribbon control event.
    /// </summary>
    public class RibbonControlEventArgs : EventArgs
    {
        /// <summary>
        /// Identifier for the control instance which raised this event.
        /// </summary>
        public string ControlId;

        /// <summary>
        /// Tells whether a drop-down opened or closed on the ribbon control.
        /// </summary>
        public enum ControlEventType
        {
            ///<summary>
            /// drop down
            ///</summary>
            kDropDownOpen,

            ///<summary>
            /// drop up
            ///</summary>
            kDropDownClose,
        }

        /// <summary>
        /// Event type
        /// </summary>
        public ControlEventType EventType;
        
        /// <summary>
        /// RibbonControlEventArgs constructor.
        /// </summary>
        /// 
        /// <param name="controlId">
        /// Identifier for the control instance which raised this event.
        /// </param>
        public RibbonControlEventArgs(string controlId)
        {
            ControlId = controlId;
            // New arguments default to the open type. The field is public, so a sender raising a
            // close event must set it after construction.
            EventType = ControlEventType.kDropDownOpen;
        }

    }
}

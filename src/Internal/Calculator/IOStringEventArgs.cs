using System;

namespace EvnoTec.ZaldeLix.Internal.Calculator
{
    public class IOStringEventArgs : System.EventArgs
    {
        private String m_IOString;

        /// <summary>
        /// The constructor keeps its argument as the first IOString.
        /// </summary>
        public IOStringEventArgs(String IOString)
        {
            // Calculator seems to expect only one IOStringEventArgs object 
            // throughout the whole session. Since its value changes for 
            // different events, a member method is necessary
            m_IOString = IOString;
        }

        /// <summary>
        /// The setter lets a single instance be reused across events; handlers must read the value
        /// during the event, not keep the object.
        /// </summary>
        public String IOString
        {
            // Calculator seems to expect only one IOStringEventArgs object 
            // throughout the whole session. Since its value changes for 
            // different events, a member method is necessary
            get
            {
                return m_IOString;
            }
            set
            {
                m_IOString = value;
            }
        }
    }
}

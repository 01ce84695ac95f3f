/*
 * Plain data holder for one trace sheet: who it belongs to (identifier, names, avatar link), its
 * status flags and a modification time. Every property just gets or sets its own private field
 * with no checks, so values can be null or inconsistent, and nothing is raised on change. The U1
 * marshalling attributes make the boolean accessors cross interop as one-byte values.
 */
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    ///   TraceSheet class
    /// </summary>
    public class TraceSheet
    {
        /// <summary>
        ///   TraceSheet constructor
        /// </summary>
        public TraceSheet()
        {
        }

        /// <summary>
        /// The modified at.
        /// </summary>
        public string ModifiedAt
        {
            // Kept as a string, so no date parsing or format check happens here; callers must
            // agree on the format.
            get
            {
                return m_sModifiedAt;
            }

            set
            {
                m_sModifiedAt = value;
            }
        }

        /// <summary>
        ///   is sheet is active?
        /// </summary>
        public bool IsActive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIsActive;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_bIsActive = value;
            }
        }

        /// <summary>
        ///   is sheet primary?
        /// </summary>
        public bool IsPrimary
        {
            // No rule ties this to IsActive or IsOn, so any combination of the three flags can be
            // stored.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIsPrimary;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_bIsPrimary = value;
            }
        }

        /// <summary>
        ///   is sheet visible?
        /// </summary>
        public bool IsOn
        {
            // Defaults to false, so a new sheet reads as hidden until this is set.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bIsOn;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_bIsOn = value;
            }
        }

        /// <summary>
        ///   User's avatar url
        /// </summary>
        public string AvatarUrl
        {
            // Stored as text only; it is not validated or fetched here.
            get
            {
                return m_sAvatarUrl;
            }

            set
            {
                m_sAvatarUrl = value;
            }
        }

        /// <summary>
        ///   User name
        /// </summary>
        public string UserName
        {
            // Independent of FirstName and LastName; setting the name parts does not rebuild it,
            // and setting it does not change them.
            get
            {
                return m_sUserName;
            }

            set
            {
                m_sUserName = value;
            }
        }

        /// <summary>
        ///   User last name
        /// </summary>
        public string LastName
        {
            get
            {
                return m_sLastName;
            }

            set
            {
                m_sLastName = value;
            }
        }

        /// <summary>
        ///   User first name
        /// </summary>
        public string FirstName
        {
            get
            {
                return m_sFirstName;
            }

            set
            {
                m_sFirstName = value;
            }
        }

        /// <summary>
        ///   User Id
        /// </summary>
        public string UserId
        {
            // Nothing enforces uniqueness or a non-empty value.
            get
            {
                return m_sUserId;
            }

            set
            {
                m_sUserId = value;
            }
        }

        /// <summary>
        /// The constructor assigns none of these, so strings start null and flags start false until
        /// set.
        /// </summary>
        private string m_sUserId;
        private string m_sFirstName;
        private string m_sLastName;
        private string m_sUserName;
        private string m_sAvatarUrl;
        private bool m_bIsOn;
        private bool m_bIsPrimary;
        private bool m_bIsActive;
        private string m_sModifiedAt;
    }
}

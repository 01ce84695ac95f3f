using System;



namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    /// <summary>
    /// Use this attribute to declare properties which provide standalone UI for customizing the
    /// custom editing UI
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public sealed class PerPropertyBrowsingEntryAttribute : Attribute
    {
        #region Private Members

        /// <summary>
        /// All fields are set once by the constructor and only exposed through getters.
        /// </summary>
        private int m_dispid;

        private String m_progID;

        private String m_leftIconRes;

        private int m_leftIconType;

        private String m_ellipsisBmpRes;

        private int m_ellipsisBmpType;

        private UInt32 m_textColor;

        private bool m_fullView;

        private UInt32 m_integralHeight;

        private int m_weight;
        #endregion

        /// <summary>
        /// Class ctor
        /// </summary>
        public PerPropertyBrowsingEntryAttribute(int dispatchId, String programId, String leftIconResource, int leftIconType, String ellipsisBmpResource, int ellipsisBmpType, uint textColor, bool fullView, uint integralHeight, int weight)
        {
            // No values are checked; null strings and any numbers are stored as given.
            m_dispid = dispatchId;
            m_progID = programId;
            m_leftIconRes = leftIconResource;
            m_leftIconType = leftIconType;
            m_ellipsisBmpRes = ellipsisBmpResource;
            m_ellipsisBmpType = ellipsisBmpType;
            m_textColor = textColor;
            m_fullView = fullView;
            m_integralHeight = integralHeight;
            m_weight = weight;
        }

        #region Public Properties
        /// <summary>
        /// Get Weight.
        /// </summary>
        public Int32 Weight
        {
            get
            {
                return m_weight;
            }
        }

        /// <summary>
        /// Get the height of the property.
        /// </summary>
        public Int32 IntegralHeight
        {
            get
            {
                // The value is stored unsigned and cast to int unchecked, so values above
                // int.MaxValue come back negative, for example 4294967295 reads as -1.
                return (int)m_integralHeight;
            }
        }

        /// <summary>
        /// Whether to show property in the property window in full view.
        /// </summary>
        public bool IsFullView
        {
            get
            {
                return m_fullView;
            }
        }

        /// <summary>
        /// Get the text color of the preperty.
        /// </summary>
        public Int32 TextColor
        {
            get
            {
                // Same unchecked cast: a color of 0xFFFFFFFF reads as -1, with its bit pattern
                // unchanged.
                return (int)m_textColor;
            }
        }

        /// <summary>
        /// Get the type of the Ellipsis.
        /// </summary>
        public Int32 EllipsisBmpType
        {
            get
            {
                return m_ellipsisBmpType;
            }
        }

        /// <summary>
        /// Get the resource of the ellipsis
        /// </summary>
        public string EllipsisBmpResource
        {
            get
            {
                return m_ellipsisBmpRes;
            }
        }

        /// <summary>
        /// Get the type of the left icon.
        /// </summary>
        public int LeftIconType
        {
            get
            {
                return m_leftIconType;
            }
        }

        /// <summary>
        /// Get LefIconResource.
        /// </summary>
        public string LefIconResource
        {
            get
            {
                return m_leftIconRes;
            }
        }

        /// <summary>
        /// Get the program id of the property.
        /// </summary>
        public string ProgId
        {
            get
            {
                return m_progID;
            }
        }

        /// <summary>
        /// Get the dispId of property.
        /// </summary>
        public Int32 DispId
        {
            get
            {
                return m_dispid;
            }
        }
        #endregion
    }
}

/*
 * Adds an optional base point to jig prompt options. The JigPrompts acquire methods pass BasePoint
 * to the native jig only when UseBasePoint is true; otherwise they acquire without a base point.
 */
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public abstract class JigPromptGeometryOptions : JigPromptOptions
    {
        #region private member variables
        private Point3d mBasePt;
        /// <summary>
        /// Starts false, so BasePoint is ignored until a caller turns this on; CommonInit touches
        /// neither this nor the base point.
        /// </summary>
        private bool mbIsUseBasePt;
        #endregion

        #region signatures
        public JigPromptGeometryOptions(string messageAndKeywords,
            string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
            // Resets the cursor to Crosshair and the input controls to 0, repeating what the
            // JigPromptOptions constructor already set.
            CommonInit();
        }

        public JigPromptGeometryOptions(string message)
            : base(message)
        {
            CommonInit();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JigPromptGeometryOptions"/> class.
        /// </summary>
        public JigPromptGeometryOptions()
            : base("")
        {
            CommonInit();
        }
        #endregion

        #region public member features
        /// <summary>
        /// To set base point
        /// </summary>
        public Point3d BasePoint
        {
            get
            {
                return mBasePt;
            }

            set
            {
                mBasePt = value;
            }
        }

        /// <summary>
        /// To set whether use base point
        /// </summary>
        public bool UseBasePoint
        {
            // The U1 marshalling attributes make the bool cross the native boundary as a single
            // byte.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return mbIsUseBasePt;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                mbIsUseBasePt = value;
            }
        }
        #endregion
    }
}

using System;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.GraphicsSystem
{
    /// <summary>
    /// Line patterns used to draw wireframe polylines and meshes.
    /// </summary>
    public enum LinePattern
    {
        ///<summary>
        /// Solid.
        ///</summary>
        Solid = 0,
        ///<summary>
        /// Dashed.
        ///</summary>
        Dashed = 1,
        ///<summary>
        /// Default line pattern, which is dotted.
        ///</summary>
        DefaultLinePattern = 2,
        ///<summary>
        /// Dotted.
        ///</summary>
        Dotted = 2,
        ///<summary>
        /// Dash dot.
        ///</summary>
        DashDot = 3,
        ///<summary>
        /// Short dash.
        ///</summary>
        ShortDash = 4,
        ///<summary>
        /// Medium dash.
        ///</summary>
        MediumDash = 5,
        ///<summary>
        /// Long dash.
        ///</summary>
        LongDash = 6,
        ///<summary>
        /// Double short dash.
        ///</summary>
        DoubleShortDash = 7,
        ///<summary>
        /// Double medium dash.
        ///</summary>
        DoubleMediumDash = 8,
        ///<summary>
        /// Double long dash.
        ///</summary>
        DoubleLongDash = 9,
        ///<summary>
        /// Medium long dash.
        ///</summary>
        MediumLongDash = 10,
        ///<summary>
        /// Medium dash short dash short dash.
        ///</summary>
        MediumDashShortDashShortDash = 11,
        ///<summary>
        /// Long dash short dash.
        ///</summary>
        LongDashShortDash = 12,
        ///<summary>
        /// Long dash dot dot.
        ///</summary>
        LongDashDotDot = 13,
        ///<summary>
        /// Long dash dot.
        ///</summary>
        LongDashDot = 14,
        ///<summary>
        /// Medium dash dot short dash dot.
        ///</summary>
        MediumDashDotShortDashDot = 15,
        ///<summary>
        /// Sparse dot.
        ///</summary>
        SparseDot = 16
    }
}

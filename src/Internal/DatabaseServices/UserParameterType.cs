using System;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.DatabaseServices
{
    /// <summary>
    /// Defines the type of a block user parameter.
    /// </summary>
    [Wrapper("ZcDbBlockUserParameter::UserParameterType")]
    public enum UserParameterType
    {
        /// <summary>
        /// Distance type
        /// </summary>
        Distance = 0,
        /// <summary>
        /// Area type
        /// </summary>
        Area = 1,
        /// <summary>
        /// Volume type
        /// </summary>
        Volume = 2,
        /// <summary>
        /// Scalar type
        /// </summary>
        Scalar = 3,
        /// <summary>
        /// Angle type
        /// </summary>
        Angle = 4,
        /// <summary>
        /// String type
        /// </summary>
        String = 5
    }
}

using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    public sealed partial class Converter
    {
        /// <summary>
        /// The constructor is private because this class only offers static conversions.
        /// </summary>
        private Converter()
        {
        }

        /// <summary>
        /// Uses the current angular unit format and passes -1 as the last argument of the full
        /// overload. The same pattern applies to DistanceToString and RawAngleToString.
        /// </summary>
        public static string AngleToString(double value)
        {
            return AngleToString(value, AngularUnitFormat.Current, -1);
        }

        public static string DistanceToString(double value)
        {
            return DistanceToString(value, DistanceUnitFormat.Current, -1);
        }

        public static string RawAngleToString(double value)
        {
            return RawAngleToString(value, AngularUnitFormat.Current, -1);
        }

        /// <summary>
        /// Parses using the current angular unit format, so the same text can yield different
        /// values when that format changes.
        /// </summary>
        public static double StringToAngle(string value)
        {
            return StringToAngle(value, AngularUnitFormat.Current);
        }

        public static double StringToDistance(string value)
        {
            return StringToDistance(value, DistanceUnitFormat.Current);
        }

        public static double StringToRawAngle(string value)
        {
            return StringToRawAngle(value, AngularUnitFormat.Current);
        }
    }
}

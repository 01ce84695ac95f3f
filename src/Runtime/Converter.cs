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

        /// <summary>
        /// Formats an angle in radians, measured from the drawing's base angle and direction, in
        /// the given format; a precision of -1 takes the drawing's.
        /// </summary>
        public static string AngleToString(double value, AngularUnitFormat format, int precision)
        {
            string result;
            Interop.Check(Module1.zcdbAngToS(value, (int)format, precision, out result));
            return result;
        }

        public static string DistanceToString(double value, DistanceUnitFormat format, int precision)
        {
            string result;
            Interop.Check(Module1.zcdbRToS(value, (int)format, precision, out result));
            return result;
        }

        /// <summary>
        /// Formats an angle in radians as it is, without the drawing's base angle and direction.
        /// </summary>
        public static string RawAngleToString(double value, AngularUnitFormat format, int precision)
        {
            string result;
            Interop.Check(Module1.zcdbRawAngToS(value, (int)format, precision, out result));
            return result;
        }

        /// <summary>
        /// Parses an angle in the given format to radians; text that is no angle throws.
        /// </summary>
        public static double StringToAngle(string value, AngularUnitFormat format)
        {
            double result;
            Interop.Check(Module1.zcdbAngToF(value, (int)format, out result));
            return result;
        }

        public static double StringToDistance(string value, DistanceUnitFormat format)
        {
            double result;
            Interop.Check(Module1.zcdbDisToF(value, (int)format, out result));
            return result;
        }

        public static double StringToRawAngle(string value, AngularUnitFormat format)
        {
            double result;
            Interop.Check(Module1.zcdbRawAngToF(value, (int)format, out result));
            return result;
        }
    }
}

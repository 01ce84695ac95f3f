// Stand-ins for the host CAD's unit conversions: distances and angles to and from text in the
// drawing's formats (LUNITS, LUPREC, AUNITS, AUPREC, ANGBASE, ANGDIR system variables).
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using ErrorStatus = EvnoTec.ZaldeLix.Runtime.ErrorStatus;

internal unsafe partial class Module1
{
    private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    private static int Variable(string name)
    {
        object value;
        HostSystemVariables.TryGet(name, out value);
        return Convert.ToInt32(value, Invariant);
    }

    private static double AngleBase()
    {
        object value;
        HostSystemVariables.TryGet("ANGBASE", out value);
        return Convert.ToDouble(value, Invariant);
    }

    /// <summary>
    /// Distance formats: 1 scientific, 2 decimal, 3 engineering (feet and decimal inches),
    /// 4 architectural (feet and fractional inches), 5 fractional; -1 the drawing's. Drawing units
    /// are inches in the engineering and architectural formats.
    /// </summary>
    internal static int zcdbRToS(double value, int unit, int precision, out string result)
    {
        unit = unit < 0 ? Variable("LUNITS") : unit;
        precision = precision < 0 ? Variable("LUPREC") : precision;
        string sign = value < 0 ? "-" : "";
        double v = Math.Abs(value);
        switch (unit)
        {
            case 1:
                result = value.ToString("0." + new string('0', precision) + "E+00", Invariant);
                break;
            case 2:
                result = value.ToString("F" + precision, Invariant);
                break;
            case 3:
                {
                    double inches = Math.Round(v % 12.0, precision);
                    double feet = Math.Floor(v / 12.0) + (inches >= 12.0 ? 1 : 0);
                    inches = inches >= 12.0 ? 0 : inches;
                    result = sign + feet.ToString(Invariant) + "'-" + inches.ToString("F" + precision, Invariant) + "\"";
                    break;
                }
            case 4:
                {
                    double feet = Math.Floor(v / 12.0);
                    string inches = Fraction(v - feet * 12.0, precision, out bool carry);
                    if (carry && inches == "12")
                    {
                        feet += 1;
                        inches = "0";
                    }
                    result = sign + feet.ToString(Invariant) + "'-" + inches + "\"";
                    break;
                }
            case 5:
                result = sign + Fraction(v, precision, out bool unused);
                break;
            default:
                result = null;
                return (int)ErrorStatus.InvalidInput;
        }
        return (int)ErrorStatus.OK;
    }

    /// <summary>
    /// A whole number and a fraction rounded to 1/2^precision, as "14 1/2" (read back also as "14-1/2").
    /// </summary>
    private static string Fraction(double value, int precision, out bool carried)
    {
        int denominator = 1 << precision;
        long numerator = (long)Math.Round(value * denominator);
        long whole = numerator / denominator;
        long rest = numerator % denominator;
        carried = rest == 0 && whole > (long)Math.Floor(value);
        if (rest == 0)
        {
            return whole.ToString(Invariant);
        }
        while (rest % 2 == 0)
        {
            rest /= 2;
            denominator /= 2;
        }
        return (whole != 0 ? whole.ToString(Invariant) + " " : "") + rest + "/" + denominator;
    }

    internal static int zcdbDisToF(string text, int unit, out double result)
    {
        unit = unit < 0 ? Variable("LUNITS") : unit;
        result = 0;
        if (text == null)
        {
            return (int)ErrorStatus.InvalidInput;
        }
        string s = text.Trim();
        Match m = Regex.Match(s, "^(-)?(?:(\\d+(?:\\.\\d+)?)')?-?\\s*(?:(\\d+(?:\\.\\d+)?)(?:(?:\\s+|-)(\\d+)/(\\d+))?|(\\d+)/(\\d+))?\"?$");
        if (double.TryParse(s, NumberStyles.Float, Invariant, out result))
        {
            return (int)ErrorStatus.OK;
        }
        if (!m.Success || s.Length == 0 || s == "-")
        {
            return (int)ErrorStatus.InvalidInput;
        }
        double feet = m.Groups[2].Success ? double.Parse(m.Groups[2].Value, Invariant) : 0;
        double units = m.Groups[3].Success ? double.Parse(m.Groups[3].Value, Invariant) : 0;
        if (m.Groups[4].Success)
        {
            units += double.Parse(m.Groups[4].Value, Invariant) / double.Parse(m.Groups[5].Value, Invariant);
        }
        if (m.Groups[6].Success)
        {
            units += double.Parse(m.Groups[6].Value, Invariant) / double.Parse(m.Groups[7].Value, Invariant);
        }
        result = (feet * 12.0 + units) * (m.Groups[1].Success ? -1 : 1);
        return (int)ErrorStatus.OK;
    }

    /// <summary>
    /// Angle formats: 0 degrees, 1 degrees/minutes/seconds, 2 grads, 3 radians, 4 surveyor's
    /// units; -1 the drawing's.
    /// </summary>
    internal static int zcdbRawAngToS(double radians, int unit, int precision, out string result)
    {
        unit = unit < 0 ? Variable("AUNITS") : unit;
        precision = precision < 0 ? Variable("AUPREC") : precision;
        radians = Reduce(radians);
        double degrees = radians * 180.0 / Math.PI;
        switch (unit)
        {
            case 0:
                result = degrees.ToString("F" + precision, Invariant);
                break;
            case 1:
                result = Dms(degrees, precision);
                break;
            case 2:
                result = (radians * 200.0 / Math.PI).ToString("F" + precision, Invariant) + "g";
                break;
            case 3:
                result = radians.ToString("F" + precision, Invariant) + "r";
                break;
            case 4:
                {
                    // A bearing from north or south toward east or west.
                    double a = ((degrees % 360.0) + 360.0) % 360.0;
                    string ns = a <= 180.0 ? "N" : "S";
                    double fromNorth = 90.0 - a;
                    double bearing = ns == "N" ? Math.Abs(fromNorth) : Math.Abs(270.0 - a);
                    string ew = ns == "N" ? (fromNorth >= 0 ? "E" : "W") : (a >= 270.0 ? "E" : "W");
                    result = bearing == 0 ? ns : bearing == 90 ? ew : ns + " " + Dms(bearing, precision) + " " + ew;
                    break;
                }
            default:
                result = null;
                return (int)ErrorStatus.InvalidInput;
        }
        return (int)ErrorStatus.OK;
    }

    /// <summary>
    /// The angle in [0, 2 pi), as the CAD reads and prints angles.
    /// </summary>
    internal static double Reduce(double radians)
    {
        double angle = radians % (2.0 * Math.PI);
        return angle < 0.0 ? angle + 2.0 * Math.PI : angle;
    }

    private static string Dms(double degrees, int precision)
    {
        double seconds = Math.Round(Math.Abs(degrees) * 3600.0, Math.Max(0, precision - 4));
        int d = (int)(seconds / 3600.0);
        int mi = (int)((seconds - d * 3600.0) / 60.0);
        double s = seconds - d * 3600.0 - mi * 60.0;
        string result = (degrees < 0 ? "-" : "") + d + "d";
        if (precision >= 2)
        {
            result += mi + "'";
        }
        if (precision >= 4)
        {
            result += s.ToString("F" + (precision - 4), Invariant) + "\"";
        }
        return result;
    }

    internal static int zcdbAngToS(double radians, int unit, int precision, out string result)
    {
        double angle = Variable("ANGDIR") == 1 ? AngleBase() - radians : radians - AngleBase();
        return zcdbRawAngToS(angle, unit, precision, out result);
    }

    internal static int zcdbRawAngToF(string text, int unit, out double result)
    {
        unit = unit < 0 ? Variable("AUNITS") : unit;
        result = 0;
        if (text == null)
        {
            return (int)ErrorStatus.InvalidInput;
        }
        string s = text.Trim();
        Match m;
        if ((m = Regex.Match(s, "^([NS])\\s*(.*?)\\s*([EW])$", RegexOptions.IgnoreCase)).Success)
        {
            double bearing;
            int status = zcdbRawAngToF(m.Groups[2].Value, 1, out bearing);
            if (status != (int)ErrorStatus.OK)
            {
                return status;
            }
            double b = bearing * 180.0 / Math.PI;
            bool north = char.ToUpperInvariant(m.Groups[1].Value[0]) == 'N';
            bool east = char.ToUpperInvariant(m.Groups[3].Value[0]) == 'E';
            double degrees = north ? (east ? 90.0 - b : 90.0 + b) : (east ? 270.0 + b : 270.0 - b);
            result = degrees * Math.PI / 180.0;
            return (int)ErrorStatus.OK;
        }
        if ((m = Regex.Match(s, "^(-?[\\d.]+)([gr])$", RegexOptions.IgnoreCase)).Success)
        {
            double v = double.Parse(m.Groups[1].Value, Invariant);
            result = char.ToLowerInvariant(m.Groups[2].Value[0]) == 'g' ? v * Math.PI / 200.0 : v;
            return (int)ErrorStatus.OK;
        }
        if ((m = Regex.Match(s, "^(-)?([\\d.]+)d(?:([\\d.]+)')?(?:([\\d.]+)\")?$", RegexOptions.IgnoreCase)).Success)
        {
            double degrees = double.Parse(m.Groups[2].Value, Invariant)
                + (m.Groups[3].Success ? double.Parse(m.Groups[3].Value, Invariant) / 60.0 : 0)
                + (m.Groups[4].Success ? double.Parse(m.Groups[4].Value, Invariant) / 3600.0 : 0);
            result = (m.Groups[1].Success ? -degrees : degrees) * Math.PI / 180.0;
            return (int)ErrorStatus.OK;
        }
        double plain;
        if (!double.TryParse(s, NumberStyles.Float, Invariant, out plain))
        {
            return (int)ErrorStatus.InvalidInput;
        }
        result = unit == 2 ? plain * Math.PI / 200.0 : unit == 3 ? plain : plain * Math.PI / 180.0;
        return (int)ErrorStatus.OK;
    }

    internal static int zcdbAngToF(string text, int unit, out double result)
    {
        int status = zcdbRawAngToF(text, unit, out result);
        if (status == (int)ErrorStatus.OK)
        {
            result = Reduce(Variable("ANGDIR") == 1 ? AngleBase() - result : result + AngleBase());
        }
        return status;
    }
}

/*
 * Converts real values between numbers and display strings according to a FloatType flag set and a
 * unit mode integer, and offers static helpers that read a number from free text. Format turns a
 * double, or a unitless numeric string, into a distance or angle string through Converter, and
 * UnFormat reads such strings back. Both fields are set once by a constructor and round-trip
 * through ISerializable under the keys floatType and unitMode.
 */
using System;
using System.Runtime.Serialization;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DataExtraction
{
    [Serializable]
    class DxRealFormatter : IDxRealFormatter, IDxValueFormatter, ISerializable
    {
        public static bool ContainsDigits(string s)
        {
            for (int i = 0; i < s.Length; ++i)
            {
                char c = s[i];
                if (char.IsDigit(c))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts only digits, '.', ',', '-', '+' and lowercase 'e', with at least one digit:
        /// "1.5e3" passes, while "12mm", "1E3" and "-" fail; character order is not checked and is
        /// left to double.Parse.
        /// </summary>
        public static bool IsUnitlessNumber(string s)
        {
            bool containsDigits = false;
            for (int i = 0; i < s.Length; ++i)
            {
                char c = s[i];
                if (char.IsDigit(c))
                {
                    containsDigits = true;
                }
                else if ((c == '.') || (c == ',') || (c == '-') || (c == '+') || (c == 'e'))
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return containsDigits;
        }
        public static bool StringToDouble(string s, ref double d)
        {
            d = 0.0d;
            // Null or empty text counts as success with d = 0.
            if (null == s || 0 == s.Length)
                return true;
            // Text that looks unitless is parsed only as a plain number; if that parse fails, no
            // unit format is tried.
            if (IsUnitlessNumber(s))
                return UnitlessStringToDouble(s, ref d);
            if (!ContainsDigits(s))
                return false;
            // Tries every distance format in enum order before any angle format, and the first
            // that Converter accepts wins, so text valid as both is read as a distance.
            foreach (DistanceUnitFormat dimuf in Enum.GetValues(typeof(DistanceUnitFormat)))
            {
                if (StringToDistance(s, dimuf, ref d))
                    return true;
            }
            foreach (AngularUnitFormat angleuf in Enum.GetValues(typeof(AngularUnitFormat)))
            {
                if (StringToAngle(s, angleuf, ref d))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// double.Parse uses the current culture; any exception becomes a false return with d left
        /// at 0.
        /// </summary>
        protected static bool UnitlessStringToDouble(string s, ref double d)
        {
            bool bSuccess = false;
            d = 0.0d;
            try
            {
                d = double.Parse(s);
                bSuccess = true;
            }
            catch (System.Exception)
            {
            }
            return bSuccess;
        }

        protected static bool StringToDistance(string s, DistanceUnitFormat uf, ref double d)
        {
            bool bSuccess = false;
            d = 0.0d;
            try
            {
                d = Converter.StringToDistance(s, uf);
                bSuccess = true;
            }
            catch (System.Exception)
            {
            }
            return bSuccess;
        }

        protected static bool StringToAngle(string s, AngularUnitFormat uf, ref double d)
        {
            bool bSuccess = false;
            d = 0.0d;
            try
            {
                d = Converter.StringToAngle(s, uf);
                bSuccess = true;
            }
            catch (System.Exception)
            {
            }
            return bSuccess;
        }

        protected FloatType m_floatType;
        /// <summary>
        /// Holds a DistanceUnitFormat or an AngularUnitFormat value, depending on which FloatType
        /// flag is set.
        /// </summary>
        protected int m_unitMode = -1;

        public DxRealFormatter(FloatType floatType, int unitMode)
        {
            m_floatType = floatType;
            // A scale factor is always shown as a decimal distance, whatever unitMode is passed.
            if ((floatType & FloatType.ScaleFactor) != 0)
            {
                m_unitMode = (int)DistanceUnitFormat.Decimal;
            }
            else
            {
                m_unitMode = unitMode;
            }
        }

        protected DxRealFormatter(SerializationInfo info, StreamingContext context)
        {
            m_floatType = (FloatType)SerializationUtil.GetValue("floatType", typeof(FloatType), info);
            m_unitMode = SerializationUtil.GetInt32("unitMode", info);
        }

        public virtual object Format(object inVal)
        {
            object val = inVal;
            if (val is string)
            {
                double d = 0.0d;
                // A string that does not parse as a plain number is handed back unchanged.
                if (!UnitlessStringToDouble((string)val, ref d))
                    return inVal;
                val = d;
            }
            if (null == val)
                return null;
            // Database nulls pass through, so empty cells stay empty.
            if (val.GetType() == typeof(System.DBNull))
                return val;
            FloatType floatType = m_floatType;
            // Distance and ScaleFactor are checked before Angle, so with both kinds of flag the
            // value becomes a distance; the cast requires val to hold a boxed double.
            if ((floatType & (FloatType.Distance | FloatType.ScaleFactor)) != 0)
            {
                return Converter.DistanceToString((double)val, (DistanceUnitFormat)m_unitMode, -1);
            }
            if ((floatType & FloatType.Angle) != 0)
            {
                return Converter.AngleToString((double)val, (AngularUnitFormat)m_unitMode, -1);
            }
            // With no distance, scale or angle flag, the parsed double or the original object is
            // returned as it is.
            return val;
        }

        public virtual object UnFormat(string val)
        {
            if ((null == val) || (0 == val.Length))
                return null;
            FloatType floatType = m_floatType;
            // Unlike the static helpers, this path does not catch Converter exceptions, so they
            // reach the caller.
            if ((floatType & (FloatType.Distance | FloatType.ScaleFactor)) != 0)
            {
                return Converter.StringToDistance(val, (DistanceUnitFormat)m_unitMode);
            }
            else if ((floatType & FloatType.Angle) != 0)
            {
                return Converter.StringToAngle(val, (AngularUnitFormat)m_unitMode);
            }
            else
            {
                double d = 0.0d;
                // Without a unit flag, text that is not a plain number comes back as the same
                // string.
                if (!UnitlessStringToDouble(val, ref d))
                    return val;
                return d;
            }
        }

        /// <summary>
        /// Key names must match those read by the serialization constructor.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("floatType", m_floatType);
            info.AddValue("unitMode", m_unitMode);
        }
    }
}

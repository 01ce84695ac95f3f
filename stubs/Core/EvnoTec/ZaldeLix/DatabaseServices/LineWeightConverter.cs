// Stand-in for the host's DatabaseServices library: the display text of a lineweight (ByLayer,
// ByBlock, Default, or the width in millimetres).
using System;
using System.ComponentModel;
using System.Globalization;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class LineWeightConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is LineWeight)
            {
                LineWeight weight = (LineWeight)value;
                switch (weight)
                {
                    case LineWeight.ByLayer: return "ByLayer";
                    case LineWeight.ByBlock: return "ByBlock";
                    case LineWeight.ByLineWeightDefault: return "Default";
                    default: return ((int)weight / 100.0).ToString("0.00", CultureInfo.InvariantCulture) + " mm";
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

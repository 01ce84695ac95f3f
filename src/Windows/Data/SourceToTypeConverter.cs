/*
 * Bridges a binding's value and its source through a TypeConverter looked up for ConverterType,
 * which is created on the first Convert or ConvertBack call and then cached. Convert parses the
 * incoming value with ConvertFrom, and ConvertBack turns it into SourceType with ConvertTo.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;
using System.ComponentModel;
using EvnoTec.ZaldeLix.EditorInput;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public class SourceToTypeConverter:IValueConverter
    {
        Type m_sourceType;
        Type m_converterType;
        /// <summary>
        /// Filled lazily from m_converterType; once set, later changes to ConverterType do not
        /// replace it.
        /// </summary>
        TypeConverter m_converter;

        public Type ConverterType
        {
            get { return m_converterType; }
            set { m_converterType = value; } 
        }

        public Type SourceType
        {
            get { return m_sourceType; }
            set { m_sourceType = value; }
        }

        public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConverterType must be set before the first conversion; targetType, parameter and
            // culture are not used here.
            if (m_converter == null)
            {
                Type type = this.m_converterType;
                this.m_converter = TypeDescriptor.GetConverter(type);
            }
            return m_converter.ConvertFrom(value);
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (m_converter == null)
            {
                Type type = this.m_converterType;
                this.m_converter = TypeDescriptor.GetConverter(type);
            }
            // SourceType sets the type that ConvertTo produces on the way back to the source.
            return m_converter.ConvertTo(value, this.m_sourceType);
        }
    }
}

using System;
using System.Globalization;
using System.Windows.Data;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public partial class DoubleToStringConverter : IValueConverter
	{
		/// <summary>
		/// A number shows in the culture's format; a string parameter is the format ("F2", ...).
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is double)
			{
				string format = parameter as string;
				return string.IsNullOrEmpty(format) ? ((double)value).ToString(culture) : ((double)value).ToString(format, culture);
			}
			return value == null ? null : value.ToString();
		}

		/// <summary>
		/// Text that is no number gives Binding.DoNothing, so the source keeps its value.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			double result;
			if (value != null && double.TryParse(value.ToString(), NumberStyles.Float, culture, out result))
			{
				return result;
			}
			return Binding.DoNothing;
		}
	}
	public partial class EnumSubsetConverter : IValueConverter
	{
		/// <summary>
		/// An enum value is its name; the parameter lists the names of the subset, separated by
		/// commas, and a value outside it gives null.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || !value.GetType().IsEnum)
			{
				return value;
			}
			string name = Enum.GetName(value.GetType(), value);
			string subset = parameter as string;
			if (!string.IsNullOrEmpty(subset) && Array.IndexOf(subset.Split(','), name) < 0)
			{
				return null;
			}
			return name;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string name = value as string;
			if (name != null && targetType.IsEnum && Enum.IsDefined(targetType, name))
			{
				return Enum.Parse(targetType, name);
			}
			return Binding.DoNothing;
		}
	}
}

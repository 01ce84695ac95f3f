/*
 * A WPF value converter that routes every conversion through a double: the input (short, int,
 * double, bool, enum, numeric string or byte; null counts as 0) becomes a number, which is then
 * cast or compared to produce the requested type. Convert and ConvertBack share one private
 * routine, and TargetType and SourceType, when set, override the type the binding asks for.
 */
using System;
using System.Windows.Data;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public class StandardConverter : IValueConverter
	{
		private Type m_sourceType;

		private Type m_targetType;

		public Type TargetType
		{
			get
			{
				return m_targetType;
			}
			set
			{
				m_targetType = value;
			}
		}

		public Type SourceType
		{
			get
			{
				return m_sourceType;
			}
			set
			{
				m_sourceType = value;
			}
		}

		/// <summary>
		/// Unsupported input or target types and unparsable strings make this return the input
		/// unchanged.
		/// </summary>
		private object Convert(object value, Type targetType, object parameter)
		{
			try
			{
				double num = 0.0;
				Type type = null;
				if (value != null)
				{
					type = value.GetType();
					if (type == typeof(short))
					{
						num = (double)(short)value;
					}
					else if (type == typeof(int))
					{
						num = (double)(int)value;
					}
					else if (type == typeof(double))
					{
						num = (double)value;
					}
					else if (type == typeof(bool))
					{
						double num2 = 0.0;
						if (!(bool)value)
						{
							num = 0.0;
						}
						else
						{
							// A true value takes the parameter's numeric value, e.g. "5" gives 5;
							// false always gives 0.
							if (parameter != null)
							{
								num2 = double.Parse(parameter.ToString());
							}
							num = num2;
						}
					}
					else if (type.IsEnum)
					{
						num = ((IConvertible)value).ToDouble(null);
						string text = (string)parameter;
						if (text != null)
						{
							// A string parameter is parsed into the same enum type so the bool
							// branch can compare enum to enum.
							parameter = Enum.Parse(type, text);
						}
					}
					else if (type == typeof(string))
					{
						num = double.Parse(value.ToString());
					}
					else
					{
						if (!(type == typeof(byte)))
						{
							throw new ArgumentException();
						}
						num = (double)(uint)(byte)value;
					}
				}
				if (targetType == typeof(short))
				{
					return (short)(int)num;
				}
				if (targetType == typeof(int))
				{
					return (int)num;
				}
				if (targetType == typeof(double))
				{
					return num;
				}
				if (targetType == typeof(bool))
				{
					double num3 = 0.0;
					if (parameter != null)
					{
						if (parameter.GetType().IsEnum)
						{
							AttributeCollection attributes = TypeDescriptor.GetAttributes(parameter.GetType());
							// For a flags enum the result is true when every bit of the value is
							// set in the parameter, e.g. value 4 against parameter 6 gives 6 & 4 =
							// 4, so true.
							if (attributes != null && attributes.Contains(new FlagsAttribute()))
							{
								int num4 = (int)num;
								IConvertible convertible = (IConvertible)parameter;
								return num4 == (convertible.ToInt32(null) & num4) ? true : false;
							}
							return parameter.Equals(value);
						}
						num3 = double.Parse(parameter.ToString());
					}
					// With double.Epsilon as tolerance this is in effect an exact match.
					if (Math.Abs(num3 - num) < double.Epsilon)
					{
						return true;
					}
					return false;
				}
				if (targetType.IsEnum)
				{
					return Enum.ToObject(targetType, (int)num);
				}
				if (targetType == typeof(string))
				{
					string text = (string)parameter;
					if (text != null)
					{
						// The parameter acts as a composite format string such as "{0:N2}".
						return string.Format(text, value);
					}
					return (value == null) ? null : value.ToString();
				}
				throw new ArgumentException();
			}
			catch (ArgumentException)
			{
				return value;
			}
			catch (FormatException)
			{
				return value;
			}
		}

		public virtual object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A non-null TargetType replaces the type passed in by the binding.
			Type targetType2 = ((!(m_targetType != null)) ? targetType : m_targetType);
			return Convert(value, targetType2, parameter);
		}

		public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// SourceType plays the same role for the reverse direction.
			Type targetType2 = ((!(m_sourceType != null)) ? targetType : m_sourceType);
			return Convert(value, targetType2, parameter);
		}
	}
}

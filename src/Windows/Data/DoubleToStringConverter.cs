using System.Windows.Data;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public partial class DoubleToStringConverter : IValueConverter
	{
	}
	public partial class EnumSubsetConverter : IValueConverter
	{
	}
}

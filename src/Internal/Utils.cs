using System;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Internal
{
	/// <summary>
	/// Helpers over the drawing database for the layer's own features.
	/// </summary>
	public partial class Utils
	{
		/// <summary>
		/// The factor that turns a length in the first insertion units into the second; 1 when
		/// either drawing has no units.
		/// </summary>
		public static double GetUnitsConversion(UnitsValue from, UnitsValue to)
		{
			return Module1.zcdbGetUnitsConversion(from, to);
		}
	}
}

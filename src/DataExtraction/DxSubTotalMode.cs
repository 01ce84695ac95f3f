/*
 * Lists how a report column's subtotal is computed, or None.
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
	public enum DxSubTotalMode
	{
		None = 0,
		Sum = 1,
		Average = 2,
		Max = 3,
		Min = 4
	}
}

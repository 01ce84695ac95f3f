using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	// Summary:
	//     Specifies the different line spacing types.
	public enum LineSpacingTypes
	{
		// Summary:
		//     Specifies that the text height is adjusted for every line to accommodate the
		//     largest character on that line.
		LineSpacingExactly = 0x01,
		//
		// Summary:
		//     Specifies that the text height is at least the type or scale of the largest
		//     character specified.
		LineSpacingAtLeast = 0x02,
		//
		// Summary:
		//     Specifies that the text height increases or decreases based on the largest character
		//     in the line.
		LineSpacingMultiple = 0x03
	}
}

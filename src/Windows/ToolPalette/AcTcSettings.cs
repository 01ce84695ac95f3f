/*
 * Bit flags for tool palette settings with a single defined option.
 */
using System;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
	[Flags]
	public enum AcTcSettings
	{
		None = 0,
		MakeMultipleLoadsReadOnly = 1
	}
}

using System;
using System.Windows;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	// Summary:
	//     Specifies the type of input search that will occur in the search box.
	[Flags]
	public enum InputSearchOptions
	{
		// Summary:
		//     No input search option.
		None = 0x0,
		//
		// Summary:
		//     Specifies that autocomplete sketch be applied.
		AutoComplete = 0x1,
		//
		// Summary:
		//     Specifies that autocorrect sketch be applied.
		AutoCorrect = 0x2,
		//
		// Summary:
		//     Specifies that sysvar autocomplete sketch be applied.
		SysvarSearch = 0x4,
		//
		// Summary:
		//     Specifies that contentsearch sketch be applied.
		ContentSearch = 0x8,
		//
		// Summary:
		//     Specifies that midstring searching and searching be applied.
		MidString = 0x10
	}
}

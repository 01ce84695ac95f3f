using System;
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.Runtime
{
	/// <summary>
	/// An item of a menu the host shows: it reports a click to its subscribers and may hold
	/// sub-items of its own.
	/// </summary>
	public interface IMenuItem
	{
		/// <summary>
		/// Raises the item's Click event.
		/// </summary>
		void OnClicked(EventArgs e);

		/// <summary>
		/// The sub-items; empty for a leaf item.
		/// </summary>
		IEnumerable<IMenuItem> Items { get; }
	}
}

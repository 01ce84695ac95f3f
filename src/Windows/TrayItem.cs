namespace EvnoTec.ZaldeLix.Windows {
using EvnoTec.ZaldeLix.Runtime;
using System;

/// <summary>Represents a TrayItem in the status-bar.</summary>
[EvnoTec.ZaldeLix.Runtime.Wrapper("ZcTrayItem")]
public sealed class TrayItem : StatusBarItem {

	internal unsafe ZcTrayItem* GetImpObj() {
		// The tray item's native object is the status-bar item pointer reinterpreted as a
		// ZcTrayItem.
		return (ZcTrayItem*)base.GetImpObj();
	}

	protected TrayItem(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) {
	}

	/// <summary>
	/// A new tray item of the host, owned by this wrapper until a status bar takes it.
	/// </summary>
	public unsafe TrayItem() : base(NewTrayItem(), true) {
		base.GetImpObj()->SetManagedItem(this);
	}

	private static unsafe IntPtr NewTrayItem() {
		ZcTrayItem* item = (ZcTrayItem*)Module1.@new(8ul);
		return new IntPtr(item != null ? Module1.ZcTrayItem_Construct(item) : null);
	}

	/// <summary>
	/// Shows the bubble window above the tray item. When it cannot be shown, its Closed event
	/// tells why.
	/// </summary>
	public unsafe void ShowBubbleWindow(TrayItemBubbleWindow bubble) {
		if( bubble == null ) {
			throw new ArgumentNullException("bubble");
		}
		GetImpObj()->ShowBubbleWindow(bubble.GetImpObj());
	}

	/// <summary>
	/// Closes every bubble window the tray item shows.
	/// </summary>
	public unsafe void CloseBubbleWindows() {
		GetImpObj()->CloseAllBubbleWindows();
	}

	/// <summary>
	/// Hides the base factory so that callers get a TrayItem wrapper over the same pointer.
	/// </summary>
	internal static new TrayItem Create(IntPtr unmanagedPointer, bool autoDelete) {
		return new TrayItem(unmanagedPointer, autoDelete);
	}
}
}

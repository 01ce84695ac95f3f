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
	/// Hides the base factory so that callers get a TrayItem wrapper over the same pointer.
	/// </summary>
	internal static new TrayItem Create(IntPtr unmanagedPointer, bool autoDelete) {
		return new TrayItem(unmanagedPointer, autoDelete);
	}
}
}

namespace EvnoTec.ZaldeLix.Windows {
using EvnoTec.ZaldeLix.Runtime;
using System;

/// <summary>Represents a Pane in the status-bar.</summary>
[EvnoTec.ZaldeLix.Runtime.Wrapper("ZcPane")]
public sealed class Pane : StatusBarItem {

	internal unsafe ZcPane* GetImpObj() {
		// The pane's native object is the status-bar item pointer reinterpreted as a ZcPane.
		return (ZcPane*)base.GetImpObj();
	}

	protected Pane(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) {
	}

	/// <summary>
	/// Hides the base factory so that callers get a Pane wrapper over the same pointer.
	/// </summary>
	internal static new Pane Create(IntPtr unmanagedPointer, bool autoDelete) {
		return new Pane(unmanagedPointer, autoDelete);
	}
}
}

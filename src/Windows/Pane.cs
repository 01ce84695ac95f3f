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
	/// A new pane of the host, owned by this wrapper until a status bar takes it.
	/// </summary>
	public unsafe Pane() : base(NewPane(), true) {
		base.GetImpObj()->SetManagedItem(this);
	}

	private static unsafe IntPtr NewPane() {
		ZcPane* pane = (ZcPane*)Module1.@new(8ul);
		return new IntPtr(pane != null ? Module1.ZcPane_Construct(pane) : null);
	}

	/// <summary>Gets or sets the pane's text.</summary>
	public unsafe string Text {
		get { return GetImpObj()->GetText(); }
		set { GetImpObj()->SetText(value); }
	}

	/// <summary>Gets or sets the least width of the pane in pixels; 0 for none.</summary>
	public unsafe int MinimumWidth {
		get { return GetImpObj()->GetMinWidth(); }
		set { GetImpObj()->SetMinWidth(value); }
	}

	/// <summary>Gets or sets the greatest width of the pane in pixels; 0 for none.</summary>
	public unsafe int MaximumWidth {
		get { return GetImpObj()->GetMaxWidth(); }
		set { GetImpObj()->SetMaxWidth(value); }
	}

	/// <summary>
	/// Hides the base factory so that callers get a Pane wrapper over the same pointer.
	/// </summary>
	internal static new Pane Create(IntPtr unmanagedPointer, bool autoDelete) {
		return new Pane(unmanagedPointer, autoDelete);
	}
}
}

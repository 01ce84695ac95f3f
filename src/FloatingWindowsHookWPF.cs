/*
 * Binds the floating-window switch to a WPF window: the host's floating windows are turned off
 * once the window's native handle exists and are turned back on when it closes.
 */
using System;
using System.Windows;

internal class FloatingWindowsHookWPF : FloatingWindowsHook
{
	public FloatingWindowsHookWPF(System.Windows.Window form) : base(form) {}

	protected override void HookEvents()
	{
		System.Windows.Window window = (System.Windows.Window)base.TargetWindow;
		if (null != (object)window)
		{
			window.SourceInitialized += new System.EventHandler(this.OnFormLoad);
			window.Closed += new System.EventHandler(this.OnFormClosed);
		}
	}
	protected override void UnhookEvents()
	{
		System.Windows.Window window = (System.Windows.Window)base.TargetWindow;
		if (null != (object)window)
		{
			// Delegates compare by target and method, so a new delegate removes the one added in
			// HookEvents.
			window.SourceInitialized -= new System.EventHandler(this.OnFormLoad);
			window.Closed -= new System.EventHandler(this.OnFormClosed);
		}
	}
	public void OnFormClosed(object sender, EventArgs e)
	{
		this.Enable();
	}
	public void OnFormLoad(object sender, EventArgs e)
	{
		this.Disable();
	}
}

/*
 * Binds the floating-window switch to a Windows Forms form: Load turns the host's floating windows
 * off before the form is first shown, and Closed turns them back on.
 */
using System;
using System.Windows.Forms;

internal class FloatingWindowsHookWinForm : FloatingWindowsHook
{
	public FloatingWindowsHookWinForm(System.Windows.Forms.Form form) : base(form) {}

	protected override void HookEvents()
	{
		System.Windows.Forms.Form form = (System.Windows.Forms.Form)base.TargetWindow;
		// A null form is accepted and simply never attaches handlers, so the switch stays on.
		if (null != form)
		{
			form.Load += new System.EventHandler(this.OnFormLoad);
			form.Closed += new System.EventHandler(this.OnFormClosed);
		}
	}
	protected override void UnhookEvents()
	{
		System.Windows.Forms.Form form = (System.Windows.Forms.Form)base.TargetWindow;
		if (null != form)
		{
			form.Load -= new System.EventHandler(this.OnFormLoad);
			form.Closed -= new System.EventHandler(this.OnFormClosed);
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

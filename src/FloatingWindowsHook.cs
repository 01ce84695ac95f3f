using System;
using System.Runtime.CompilerServices;
using System.Windows;

public abstract partial class FloatingWindowsHook : IDisposable
{
	protected abstract void HookEvents();
	protected object TargetWindow
	{
		get
		{
			return this.m_form;
		}
	}
	protected abstract void UnhookEvents();
	/// <summary>
	/// Starts enabled and subscribes at once, so derived HookEvents runs before the derived
	/// constructor body.
	/// </summary>
	public FloatingWindowsHook(object form)
	{
		this.m_bEnabled = true;
		this.m_form = form;
		this.HookEvents();
	}
	
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleaseManaged();
		}
	}
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
	
	/// <summary>
	/// Turns the host's floating windows back on, once, if this hook turned them off.
	/// </summary>
	protected void Enable()
	{
		if (!this.m_bEnabled)
		{
			this.m_bEnabled = true;
			Module1.zcedEnableFloatingWindows(true);
		}
	}
	/// <summary>
	/// Turns the host's floating windows off while the target window is open.
	/// </summary>
	protected void Disable()
	{
		if (this.m_bEnabled)
		{
			this.m_bEnabled = false;
			Module1.zcedEnableFloatingWindows(false);
		}
	}
	/// <summary>
	/// Disposal stops listening to the target window and leaves the floating windows on.
	/// </summary>
	private void ReleaseManaged()
	{
		this.UnhookEvents();
		this.Enable();
	}

	private bool m_bEnabled;
	private object m_form;
}

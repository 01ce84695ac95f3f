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
			gte();
		}
	}
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
	
	private bool m_bEnabled;
	private object m_form;
}

/*
 * A command that cannot be undone, exposes a property-change event, and follows the standard
 * dispose pattern: Dispose() runs Dispose(true), which releases resources, then suppresses
 * finalization.
 */
using System;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.Windows.Data;

public class FindTextCommand : IPECommandBase, IDisposable, INotifyPropertyChanged
{
	public virtual event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Passes isUndoable: false so the base class records this command as not undoable.
	/// </summary>
	public FindTextCommand()
		: base(isUndoable: false)
	{
	}

	private void ReleaseResources()
	{
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleaseResources();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}

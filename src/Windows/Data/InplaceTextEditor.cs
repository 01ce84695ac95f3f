/*
 * An object that only this assembly can construct; it exposes a property-change event, and
 * Dispose() releases resources through Dispose(true) before suppressing finalization.
 */
using System;
using System.ComponentModel;
using EvnoTec.ZaldeLix.Colors;

namespace EvnoTec.ZaldeLix.Windows.Data;

public class InplaceTextEditor : IDisposable, INotifyPropertyChanged
{
	public virtual event PropertyChangedEventHandler PropertyChanged;

	internal InplaceTextEditor()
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

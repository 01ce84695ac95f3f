/*
 * Declares a partial, disposable editor whose public Dispose runs the disposing path, which calls
 * ReleaseResources, and then suppresses finalization.
 */
using System;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.Windows.Data
{
	public partial class BlockEditor : INotifyPropertyChanged, IDisposable
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public BlockEditor()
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
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

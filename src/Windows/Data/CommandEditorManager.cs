/*
 * Disposable, change-notifying manager that only this assembly can construct. Dispose() runs
 * Dispose(true), which calls the empty ReleaseResources, then suppresses finalization;
 * PropertyChanged is not raised here.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Windows.Data
{

    public sealed class CommandEditorManager : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;


        internal CommandEditorManager() { }
        private void ReleaseResources()
        {
        }
        protected void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
        {
            // Dispose(false) does nothing; only the true path reaches ReleaseResources.
            if (disposing)
            {
                this.ReleaseResources();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}

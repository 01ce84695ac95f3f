/*
 * Defines a theme engine object that raises property-change notifications and is released through
 * the standard public Dispose to virtual Dispose(bool) chain.
 */
namespace EvnoTec.ZaldeLix.Windows.Data
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using EvnoTec.ZaldeLix.ApplicationServices;

    public class ThemeEngine : INotifyPropertyChanged, IDisposable
    {
        private void ReleaseResources()
        {
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        /// <summary>
        /// Passes true so that ReleaseResources runs, then suppresses finalization for this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

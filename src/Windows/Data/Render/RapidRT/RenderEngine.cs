/*
 * Defines a render engine object that callers can observe through PropertyChanged and release
 * through IDisposable, with the public Dispose passing control to the virtual Dispose(bool).
 */
namespace EvnoTec.ZaldeLix.Windows.Data.Render.RapidRT
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using EvnoTec.ZaldeLix.ApplicationServices;
    using EvnoTec.ZaldeLix.DatabaseServices;
    using EvnoTec.ZaldeLix.Runtime;
    using EvnoTec.ZaldeLix.Windows;
    using EvnoTec.ZaldeLix.Windows.Data;
    using EvnoTec.ZaldeLix.Internal.DatabaseServices;

    public class RenderEngine : INotifyPropertyChanged, IDisposable
    {
        private void ReleaseResources()
        {
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// ReleaseResources is private, so an override that skips calling this base method stops it
        /// from running when disposing is true.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        /// <summary>
        /// Passes true to mark an explicit release, then tells the garbage collector not to
        /// finalize this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

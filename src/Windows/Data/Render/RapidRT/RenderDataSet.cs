/*
 * Declares a disposable render data set that can publish property-change notifications, using the
 * usual two-stage dispose pattern in which the public Dispose hands off to a virtual overload.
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
    using EvnoTec.ZaldeLix.Windows.Data;

    public class RenderDataSet : INotifyPropertyChanged, IDisposable
    {
        private void ReleaseResources()
        {
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// ReleaseResources runs only on the explicit path, when disposing is true, and the U1
        /// attribute marshals the flag as a one-byte value.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

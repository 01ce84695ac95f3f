/*
 * Defines a render environment object that raises property-change notifications and frees its
 * resources through the standard public Dispose to Dispose(bool) chain.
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
    using EvnoTec.ZaldeLix.Colors;
    using EvnoTec.ZaldeLix.Windows.Data;
    using EvnoTec.ZaldeLix.Internal.DatabaseServices;

    public class RenderEnvironment : INotifyPropertyChanged, IDisposable
    {
        private void ReleaseResources()
        {
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The flag is marshalled as a single byte, and a false value releases nothing, so all
        /// cleanup depends on the explicit call path.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        /// <summary>
        /// Calling Dispose(true) first and SuppressFinalize second means the collector skips
        /// finalization only after cleanup has run.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

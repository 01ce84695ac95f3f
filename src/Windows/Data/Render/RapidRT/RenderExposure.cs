/*
 * Defines a render exposure object that is observable and disposable in the same way as the other
 * render types, and nests the ExposureType enum that names exposure modes.
 */
namespace EvnoTec.ZaldeLix.Windows.Data.Render.RapidRT
{
    using System;
    using System.ComponentModel;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using EvnoTec.ZaldeLix.ApplicationServices;
    using EvnoTec.ZaldeLix.DatabaseServices;
    using EvnoTec.ZaldeLix.Runtime;
    using EvnoTec.ZaldeLix.Windows;
    using EvnoTec.ZaldeLix.Windows.Data;
    using EvnoTec.ZaldeLix.Internal.DatabaseServices;

    public class RenderExposure : INotifyPropertyChanged, IDisposable
    {
        private void ReleaseResources()
        {
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only a true disposing value reaches ReleaseResources, and subclasses extend cleanup by
        /// overriding this method and calling the base.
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

        /// <summary>
        /// The enum is backed by a 16-bit short, and its single member Photographics takes the
        /// default value 0, so a zero-initialised field of this type reads as Photographics.
        /// </summary>
        public enum ExposureType : short
        {
            Photographics
        }
    }
}

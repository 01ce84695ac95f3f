/*
 * Wraps a text-size system variable in an object that can be observed through PropertyChanged and
 * released through the standard dispose pattern.
 */
namespace EvnoTec.ZaldeLix.Windows.Data
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using EvnoTec.ZaldeLix.ApplicationServices;
    using EvnoTec.ZaldeLix.DatabaseServices;
    using EvnoTec.ZaldeLix.Runtime;
    using EvnoTec.ZaldeLix.Windows.Data;

    public class TextSize : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The constructor does not assign this field, so it holds its type's default until a
        /// caller sets it.
        /// </summary>
        public SystemVariable m_TextSize;

        /// <summary>
        /// The constructor is internal, so only code in the same assembly can create instances.
        /// </summary>
        internal TextSize()
        {
        }

        private void ReleaseResources()
        {
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A false disposing value skips ReleaseResources.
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

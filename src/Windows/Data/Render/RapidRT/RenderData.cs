using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.Windows.Data.Render.RapidRT
{
    /// <summary>
    ///The RenderData object, defines the properties returned by RapidRT driver about the current render
    /// </summary>
    public partial class RenderData : INotifyPropertyChanged, IDisposable
    {
        public virtual event PropertyChangedEventHandler PropertyChanged;

        #region Construction, Destruction
        /// <summary>
        ///Constructor for the RenderData class
        /// </summary>
        public RenderData(EvnoTec.ZaldeLix.ApplicationServices.Document document) { }

        private void clear() { }

        /// <summary>
        /// U1 marshals the flag as one byte; clear runs only when it is true.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) { if (disposing == true) { clear(); } }
        #endregion
        #region Dispose
        /// <summary>
        ///Dispose the object
        /// </summary>
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        #endregion
    }
}

/*
 * Declares a sealed, disposable command stack that only code in this assembly can create, because
 * its constructor is internal; disposing calls ReleaseResources and then suppresses finalization.
 */
using System;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public sealed partial class CommandStack : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        internal CommandStack()
        {
        }

        #region Utility
        void ReleaseResources()
        {
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

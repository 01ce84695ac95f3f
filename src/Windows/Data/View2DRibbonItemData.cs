/*
 * Carries the data for a ribbon item in public fields, namely a key, text, an icon key and two
 * ids, and implements IDisposable without change notification.
 */
namespace EvnoTec.ZaldeLix.Windows.Data
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using EvnoTec.ZaldeLix.ApplicationServices;

    public class View2DRibbonItemData : IDisposable
    {
        public string mKey;

        public int mId;

        public string mText;

        public string mIconKey;

        /// <summary>
        /// This id is unsigned, unlike mId, so it ranges from 0 to 4,294,967,295.
        /// </summary>
        public uint mId2;

        /// <summary>
        /// Because the text and icon key arrive as raw char pointers, this overload can be called
        /// only from an unsafe context.
        /// </summary>
        public unsafe View2DRibbonItemData(int id, char* text, char* iconkey, uint id2)
        {
        }

        public View2DRibbonItemData()
        {
        }

        private void ReleaseResources()
        {
        }

        /// <summary>
        /// The one-byte marshalled flag gates ReleaseResources, which runs only when disposing is
        /// true.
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

using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;
using System.Windows.Media.Imaging;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    /// <summary>
    /// Holds a raw native pointer without deriving from DisposableWrapper, so this class never
    /// frees it; the pointer stays usable only while its native owner keeps it.
    /// </summary>
    public sealed class RecentDocument
    {
        private string m_sPath;
        private string m_sVersion;
        private ValueType m_lastOpenedTime;
        private string m_sLastSavedBy;
        private string m_sCurrentlyOpenBy;
        private BitmapSource m_preview;

        unsafe private ZcApRecentDocument* m_pImpObj;
        internal unsafe RecentDocument(ZcApRecentDocument* pImp)
        {
            m_pImpObj = pImp;
        }

        unsafe private ZcApRecentDocument* GetImpObj()
        {
            return m_pImpObj;
        }
    }

    [Wrapper("ZcApRecentDocumentIterator")]
    internal partial class RecentDocumentIterator : DisposableWrapper, System.Collections.IEnumerator
    {
        unsafe private ZcApRecentDocumentIterator* GetImpObj()
        {
            var p = UnmanagedObject;
            return (ZcApRecentDocumentIterator*)p.ToPointer();
        }

        bool m_bBeforeFirst;

        /// <summary>
        /// Enumeration is forward-only; calling Reset always throws.
        /// </summary>
        public virtual void Reset()
        {
            throw new System.NotSupportedException();
        }
    }
}

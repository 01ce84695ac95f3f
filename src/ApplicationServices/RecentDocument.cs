/*
 * Wraps one native recent-document record and an iterator over the host's recent-documents list.
 * RecentDocument keeps a raw pointer it is given and reads each field from it lazily, keeping the
 * result in a field; only IsPinned goes to the host on every access. RecentDocumentIterator
 * creates its own native iterator from the global recent-documents list, owns it, and deletes it
 * when the wrapper is disposed. MoveNext must be called before Current, and each read of Current
 * builds a new RecentDocument around the record the iterator points at.
 */
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;
using System.Windows.Media.Imaging;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class RecentDocument
    {
        private string m_sPath;
        private string m_sVersion;
        /// <summary>
        /// Typed as ValueType so that null can mean "not read yet"; once set it holds a boxed
        /// DateTime.
        /// </summary>
        private ValueType m_lastOpenedTime;
        private string m_sLastSavedBy;
        private string m_sCurrentlyOpenBy;
        /// <summary>
        /// Held as object so that null marks an unread preview; a host that returns no bitmap
        /// leaves it null, so the host is asked again on the next read.
        /// </summary>
        private object m_preview;

        /// <summary>
        /// This class never frees the pointer it is handed; it only reads through it.
        /// </summary>
        unsafe private ZcApRecentDocument* m_pImpObj;
        internal unsafe RecentDocument(ZcApRecentDocument* pImp)
        {
            m_pImpObj = pImp;
        }

        unsafe private ZcApRecentDocument* GetImpObj()
        {
            return m_pImpObj;
        }

        /// <summary>
        /// The values are read from the host once, on first use, and kept.
        /// </summary>
        public unsafe string Path
        {
            get
            {
                if (m_sPath == null)
                {
                    // A null path from the host leaves the field null, so the next read asks the
                    // host again; the same holds for the other string properties.
                    m_sPath = GetImpObj()->path();
                }
                return m_sPath;
            }
        }

        public unsafe string Version
        {
            get
            {
                if (m_sVersion == null)
                {
                    m_sVersion = GetImpObj()->version();
                }
                return m_sVersion;
            }
        }

        public unsafe DateTime LastOpenedTime
        {
            get
            {
                if (m_lastOpenedTime == null)
                {
                    m_lastOpenedTime = GetImpObj()->lastOpenedTime();
                }
                // Unboxes the cached value; this is safe after the check above because the field
                // only ever receives the host's DateTime.
                return (DateTime)m_lastOpenedTime;
            }
        }

        public unsafe string LastSavedBy
        {
            get
            {
                if (m_sLastSavedBy == null)
                {
                    m_sLastSavedBy = GetImpObj()->lastSavedBy();
                }
                return m_sLastSavedBy;
            }
        }

        public unsafe string CurrentlyOpenBy
        {
            get
            {
                if (m_sCurrentlyOpenBy == null)
                {
                    m_sCurrentlyOpenBy = GetImpObj()->currentlyOpenBy();
                }
                return m_sCurrentlyOpenBy;
            }
        }

        /// <summary>
        /// The drawing's preview image; null when the host has none.
        /// </summary>
        public unsafe BitmapSource Preview
        {
            get
            {
                if (m_preview == null)
                {
                    IntPtr hBitmap = GetImpObj()->preview();
                    if (hBitmap != IntPtr.Zero)
                    {
                        // The whole bitmap is converted, with no palette and default size options,
                        // and the converted image is kept in place of the handle.
                        m_preview = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    }
                }
                return (BitmapSource)m_preview;
            }
        }

        /// <summary>
        /// A pinned document stays in the list; changing the pin state raises the collection's
        /// DocumentPinStateChanged.
        /// </summary>
        public unsafe bool IsPinned
        {
            get
            {
                // Not cached, so it always reflects the host's current pin state, including
                // changes made through the setter.
                return GetImpObj()->isPinned();
            }
            set
            {
                GetImpObj()->setPinned(value);
            }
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

        /// <summary>
        /// True until the first MoveNext, which consumes it instead of stepping, so the iterator
        /// starts on the first document.
        /// </summary>
        bool m_bBeforeFirst;

        /// <summary>
        /// Passing true hands ownership of the new native iterator to the base wrapper, which frees
        /// it through DeleteUnmanagedObject.
        /// </summary>
        internal unsafe RecentDocumentIterator()
            : base((IntPtr)Module1.zcapRecentDocumentsPtr()->newIterator(), true)
        {
            m_bBeforeFirst = true;
        }

        /// <summary>
        /// The first call stays on the first document; each later call steps once.
        /// </summary>
        public unsafe bool MoveNext()
        {
            if (m_bBeforeFirst)
            {
                m_bBeforeFirst = false;
            }
            else
            {
                GetImpObj()->step();
            }
            // Returns false when the list is empty on the first call, or once stepping runs past
            // the last document.
            return !GetImpObj()->done();
        }

        public unsafe object Current
        {
            get
            {
                // Reading Current before any MoveNext, or after MoveNext has returned false,
                // throws instead of touching the native iterator.
                if (m_bBeforeFirst || GetImpObj()->done())
                {
                    throw new InvalidOperationException();
                }
                // Each read makes a fresh wrapper, so two reads of Current give separate objects
                // with separate caches.
                return new RecentDocument(GetImpObj()->document());
            }
        }

        protected override unsafe void DeleteUnmanagedObject()
        {
            NativeMethods.delete(GetImpObj(), (ulong)sizeof(ZcApRecentDocumentIterator));
        }

        public virtual void Reset()
        {
            // Rewinding is not supported; create a new iterator to walk the list again.
            throw new System.NotSupportedException();
        }
    }
}

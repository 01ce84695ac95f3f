/*
 * Walks the catalogs of one catalog set by index, wrapping each as a CatalogItem when Current is
 * read. The set is the one passed in, or, if that is null, the manager's set chosen by the stock
 * flag. The set and its count are looked up again on every MoveNext and Current call. The index
 * starts at -1, so MoveNext must succeed before Current is read.
 */
using System;
using System.Collections;


using System.Runtime.InteropServices;

using EvnoTec.ZaldeLix.Runtime;





namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    internal sealed partial class CatalogItemEnumeratorImpl : IEnumerator
    {
        #region Private Fields

        // Used when enumerating the entire tool collection
        private unsafe ZcTcManager* m_mgr;

        // Used when enumerating just the this catalog's tools
        private unsafe ZcTcCatalogSet* m_catSet;    // not owning the object pointed to

        private bool m_bStockCatalog;

        private int m_index;

        #endregion

        #region Constructors
        internal unsafe CatalogItemEnumeratorImpl(ZcTcManager* mgr, bool stockCatalog, ZcTcCatalogSet* catset)
        {
            m_mgr = mgr;
            m_catSet = catset;
            m_bStockCatalog = stockCatalog;
            // Puts the cursor before the first catalog, so Current throws until MoveNext succeeds.
            m_index = -1;
        }


        #endregion

        #region IEnumerator Implementation
        [return: MarshalAs(UnmanagedType.U1)]
        public bool MoveNext()
        {
            int newIndex = m_index + 1;

            // With 3 catalogs and m_index 2, newIndex 3 fails this test: MoveNext returns false
            // and m_index stays at 2.
            if (newIndex < getCount())
            {
                m_index = newIndex;
                return true;
            }
            return false;
        }

        public void Reset()
        {
            m_index = -1;
        }

        public unsafe object Current
        {
            get
            {
                if (m_index < 0 || m_index >= getCount())
                {
                    throw new InvalidOperationException();
                }
                // A new wrapper is built on every read, with auto-delete passed as false.
                return CatalogItem.Create(new IntPtr(getCatalogSet()->getCatalog(m_index)), false);
            }
        }


        #endregion

        /// <summary>
        /// This catalog set, or the manager's set of stock tool or user catalogs.
        /// </summary>
        private unsafe ZcTcCatalogSet* getCatalogSet()
        {
            // A non-null m_catSet wins, and m_mgr is used only when it is null.
            return m_catSet != null ? m_catSet : m_mgr->getCatalogSet(m_bStockCatalog ? 2u : 1u);
        }

        private unsafe int getCount()
        {
            return getCatalogSet()->getCatalogCount();
        }
    }
}

namespace EvnoTec.ZaldeLix.Windows.ToolPalette {

    using System;
    using System.Collections;
    using EvnoTec.ZaldeLix.Runtime;

    public sealed partial class CatalogItemCollection : ICollection, IEnumerable {

        private unsafe ZcTcManager* m_mgr;
        private unsafe ZcTcCatalogSet* m_catSet;
        private bool m_bStockCat;

        /// <summary>
        /// The manager's user catalogs, or its stock tool catalogs when stockCatalogs is true.
        /// </summary>
        internal unsafe CatalogItemCollection(ZcTcManager* mgr, bool stockCatalogs) {
            m_mgr = mgr;
            m_catSet = null;
            m_bStockCat = stockCatalogs;
        }

        /// <summary>
        /// The catalogs of one catalog set.
        /// </summary>
        internal unsafe CatalogItemCollection(ZcTcCatalogSet* catSet) {
            m_mgr = null;
            m_catSet = catSet;
            m_bStockCat = false;
        }

        /// <summary>
        /// The set read live on each call: this collection's set, or the manager's set of user or
        /// stock tool catalogs.
        /// </summary>
        private unsafe ZcTcCatalogSet* GetCatalogSet() {
            return m_catSet != null ? m_catSet : m_mgr->getCatalogSet(m_bStockCat ? 2u : 1u);
        }

        public unsafe CatalogItem this[int index] {
            get {
                if ((index < 0) || (index >= Count)) {
                    throw new ArgumentOutOfRangeException();
                }
                return CatalogItem.Create(new IntPtr(GetCatalogSet()->getCatalog(index)), false);
            }
        }

        /// <summary>
        /// The catalog with the given ID, or null when the collection has none.
        /// </summary>
        public unsafe CatalogItem Find(Guid guid) {
            ZcTcCatalogItem* pItem = GetCatalogSet()->findCatalog(guid);
            return pItem == null ? null : CatalogItem.Create(new IntPtr(pItem), false);
        }

        /// <summary>
        /// Removes the catalog from the loaded catalogs; its file stays on disk.
        /// </summary>
        public unsafe void Remove(CatalogItem item) {
            if (null == item) {
                throw new ArgumentNullException();
            }
            Interop.CheckBoolean(GetCatalogSet()->removeCatalog(item.GetImpObj()));
        }

        /// <summary>
        /// Copies Count items starting at array[index], so the array needs room for index + Count
        /// elements, or SetValue throws part way through.
        /// </summary>
        public void CopyTo(Array array, int index) {
            int i = 0;
            while (i < Count) {
                // Each element is fetched through the indexer, so one native lookup is made per
                // item.
                array.SetValue(this[i], i + index);
                i += 1;
            }
        }

        public void CopyTo(CatalogItem[] array, int index) {
            int i = 0;
            while (i < Count) {
                array[i + index] = this[i];
                i += 1;
            }
        }

        public unsafe IEnumerator GetEnumerator() {
         // Each enumerator gets the same manager, stock flag and catalog set as this collection.
         return new CatalogItemEnumeratorImpl(m_mgr, m_bStockCat, m_catSet);
        }

        public void Remove(Guid guid) {
            // The Guid is first resolved with Find, and the found item is then removed.
            this.Remove(this.Find(guid));
        }

        public bool IsSynchronized {
            get {
                // Not synchronized, so callers sharing the collection between threads must provide
                // their own locking.
                return false;
            }
        }

        public object SyncRoot {
            get {
                return null;
            }
        }

        public unsafe int Count {
            get {
                return GetCatalogSet()->getCatalogCount();
            }
            set {
                // The collection size cannot be assigned, and any attempt throws.
                throw new InvalidOperationException();
            }
        }
    }
}

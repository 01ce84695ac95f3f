namespace EvnoTec.ZaldeLix.Windows.ToolPalette {

    using System;
    using System.Collections;

    public sealed partial class CatalogItemCollection : ICollection, IEnumerable {

        private unsafe ZcTcManager* m_mgr;
        private unsafe ZcTcCatalogSet* m_catSet;
        private bool m_bStockCat;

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

        public int Count {
            set {
                // The collection size cannot be assigned, and any attempt throws.
                throw new InvalidOperationException();
            }
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The items of a ribbon combo with its current item. The collection reports its changes
    /// (CollectionChanged) and a new current item (PropertyChanged "CurrentItem").
    /// </summary>
    public class DataItemCollection : INotifyCollectionChanged, INotifyPropertyChanged, IEnumerable<NewDataItem>, IDisposable
    {
        protected List<NewDataItem> mList;
        private object mCurrentItem;
        internal unsafe ZcDiObservableCollection* mpImp;

        /// <summary>
        /// The system variable through which the drawing keeps the combo's current entry (CLAYER,
        /// CELTYPE, ...); null when the drawing keeps none.
        /// </summary>
        internal string mSysvarName;

        public DataItemCollection()
        {
            mList = new List<NewDataItem>();
        }

        public DataItemCollection(List<NewDataItem> list)
        {
            mList = list ?? new List<NewDataItem>();
        }

        internal unsafe DataItemCollection(ZcDiObservableCollection* pImp)
            : this()
        {
            mpImp = pImp;
        }

        public virtual int Count
        {
            get { return mList == null ? 0 : mList.Count; }
        }

        public NewDataItem this[int index]
        {
            get { return mList[index]; }
        }

        /// <summary>
        /// The item with the given name, or null.
        /// </summary>
        public NewDataItem this[string name]
        {
            get
            {
                if (mList != null)
                {
                    foreach (NewDataItem item in mList)
                    {
                        if (string.Compare(item.Name, name, true) == 0)
                            return item;
                    }
                }
                return null;
            }
        }

        public object CurrentItem
        {
            get { return mCurrentItem; }
            set
            {
                SetCurrentItem(value as NewDataItem, true);
                // The chosen item becomes current in the active drawing; the change comes back
                // through the host's relays (esf, the system variable bindings).
                if (mSysvarName != null && value is NewDataItem)
                    PropertyInfoBase.SetSystemVariable(mSysvarName, ((NewDataItem)value).Name);
            }
        }

        /// <summary>
        /// Makes the item current; with notify the bindings hear of it.
        /// </summary>
        public void SetCurrentItem(NewDataItem item, [MarshalAs(UnmanagedType.U1)] bool notify)
        {
            if (object.Equals(mCurrentItem, item))
            {
                mCurrentItem = item;
                return;
            }
            mCurrentItem = item;
            if (notify)
            {
                OnPropertyChanged("CurrentItem");
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public IEnumerator<NewDataItem> GetEnumerator()
        {
            return (mList ?? new List<NewDataItem>()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            mpImp = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

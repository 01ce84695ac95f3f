/*
 * Adds to DataItemCollection a separate item list and current item for each open document, and
 * swaps them in as documents are activated. Both constructors subscribe to the engine's
 * pre-activation and destroy events. On activation, the outgoing document's mList and CurrentItem
 * are saved under the engine's OldDoc. Then the incoming document's saved pair is restored, or,
 * for a document not seen before, a fresh list is requested from the UpdateCurrentlist handlers.
 * Refresh rebuilds the current document's list the same way. Every swap ends by setting the
 * current item and raising a Reset change, so bound views reload.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    [DefaultMember("Item")]
    public class DocDataItemCollection : DataItemCollection
    {
        /// <summary>
        /// Holds the saved list for each document. An entry is overwritten each time its document
        /// is left, and removed when the document is destroyed.
        /// </summary>
        private Dictionary<Document, List<NewDataItem>> mDocDataList;
        /// <summary>
        /// Holds the saved current item for each document. Restoring a document needs entries in
        /// both maps, and DocumentDestroy removes only the list entry.
        /// </summary>
        private Dictionary<Document, NewDataItem> mDocDataCurrent;

        #region Constructors
        public DocDataItemCollection(List<NewDataItem> value) : base(value)
        {
            mDocDataList = new Dictionary<Document ,List<NewDataItem> >();
            mDocDataCurrent = new Dictionary<Document, NewDataItem>();
            bool flag = false;
            // If subscribing throws, flag stays false and the finally block disposes the base
            // before the exception propagates.
            try
            {
                RibbonUpdataEngine.Instance().DocumentPreActivatedEvent += DocumentPreActivated;
                RibbonUpdataEngine.Instance().DocumentDestroyEvent += DocumentDestroy; 
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }
        public DocDataItemCollection()
        {
            mDocDataList = new Dictionary<Document, List<NewDataItem>>();
            mDocDataCurrent = new Dictionary<Document, NewDataItem>();
            bool flag = false;
            try
            {
                RibbonUpdataEngine.Instance().DocumentPreActivatedEvent += DocumentPreActivated;
                RibbonUpdataEngine.Instance().DocumentDestroyEvent += DocumentDestroy;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }
        #endregion
        #region Event
        /// <summary>
        /// Handlers build a document's list and may replace the current item through the ref
        /// argument. With no handler attached, the list becomes null.
        /// </summary>
        public virtual event UpdataCurList UpdateCurrentlist;

        [SpecialName]
        protected virtual List<NewDataItem> raise_UpdateCurrentlist(ref NewDataItem value0)
        {
            UpdataCurList updatelist = this.UpdateCurrentlist;
            if (updatelist != null)
            {
                // With several handlers attached, the multicast call returns the list from the
                // last handler only.
                return updatelist(ref value0);
            }
            return null;
        }

        //每次激活document都会调用
        private void DocumentPreActivated(object sender, DocumentCollectionEventArgs e)
        {
            NewDataItem CurrentData = null;

            if (e != null && e.Document != null  )
            {
                // Calling Remove before Add overwrites any earlier entry; Add alone would throw
                // for a document that was saved before.
                if (RibbonUpdataEngine.OldDoc() != null)
                {
                    mDocDataList.Remove(RibbonUpdataEngine.OldDoc ());
                    mDocDataList.Add(RibbonUpdataEngine.OldDoc(), mList);
                    mDocDataCurrent.Remove(RibbonUpdataEngine.OldDoc());
                    mDocDataCurrent.Add(RibbonUpdataEngine.OldDoc() , this.CurrentItem as NewDataItem);
                }

                CurrentData = this.CurrentItem as NewDataItem;
                // Both a saved list and a saved current item are needed to restore; with either
                // one missing, the document is treated as new.
                if (mDocDataList.ContainsKey(e.Document)&&mDocDataCurrent .ContainsKey (e.Document))
                {                    
                    mList = mDocDataList[e.Document];
                    CurrentData = mDocDataCurrent[e.Document];
                }
                else
                {
                    RibbonUpdataEngine.Instance();
                    RibbonUpdataEngine.UIBindings.BindingInfo.CommonProperty.OpenCommand = true;
                    mList = new List<NewDataItem>();   
                    // At this point CurrentData still holds the outgoing document's current item,
                    // so the handlers receive it and may replace it.
                    mList =  raise_UpdateCurrentlist(ref CurrentData );
                }
                SetCurrentItem(CurrentData, true);
                // Reset tells bound views to reload the whole list, because mList was replaced
                // rather than edited.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }  
        }

        /// <summary>
        /// Builds the current document's list again (its table or its current entry changed).
        /// </summary>
        internal void Refresh()
        {
            NewDataItem current = this.CurrentItem as NewDataItem;
            mList = raise_UpdateCurrentlist(ref current);
            SetCurrentItem(current, true);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void DocumentDestroy( object sender, DocumentCollectionEventArgs e)
        {
            if (mDocDataList.ContainsKey(e.Document))
            {
                mDocDataList.Remove(e.Document);
            }
        }
        #endregion

      
    }
}

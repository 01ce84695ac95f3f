using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Windows;

namespace EvnoTec.ZaldeLix.Windows
{
    /// <summary>
    /// This class enables us to iterate over the PaneCollection of
    /// a StatusBar in the foreach without exposing the IEnumerator
    /// </summary>
    internal sealed partial class StatusBarEnumeratorImpl : IEnumerator
    {
        private bool m_BTrayItem;
        /// <summary>
        /// -1 means positioned before the first element; Current is only meaningful after MoveNext
        /// returns true.
        /// </summary>
        int m_Iindex = -1;

        unsafe private ZcApStatusBar * m_ZcAstatusbarImpl;

        unsafe internal StatusBarEnumeratorImpl(ZcApStatusBar *impl, bool trayItem)
        {
            this.m_ZcAstatusbarImpl = impl;
            this.m_BTrayItem = trayItem;
            this.m_Iindex = -1;
        }

        /// <summary>
        /// Returns true as long as there are more elements in the list.
        /// </summary>
        public bool MoveNext()
        {
            // The count is read again on every call, so items added or removed during enumeration
            // change where it stops. With a count of 3 the index runs 0, 1, 2, then MoveNext
            // returns false.
            int num = this.m_Iindex + 1;
            int num2 = this.SBEIgetCount ();
            if (num < num2)
            {
                this.m_Iindex = num;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The pane or tray item at the current position, the same wrapper the collection's
        /// indexer gives.
        /// </summary>
        public object Current
        {
            get
            {
                if (this.m_Iindex < 0 || this.m_Iindex >= this.SBEIgetCount())
                {
                    throw new System.InvalidOperationException();
                }
                unsafe
                {
                    if (this.m_BTrayItem)
                    {
                        return new TrayItemCollection(this.m_ZcAstatusbarImpl)[this.m_Iindex];
                    }
                    return new PaneCollection(this.m_ZcAstatusbarImpl)[this.m_Iindex];
                }
            }
        }

        private unsafe int SBEIgetCount()
        {
            return this.m_BTrayItem ? this.m_ZcAstatusbarImpl->GetTrayItemCount() : this.m_ZcAstatusbarImpl->GetPaneCount();
        }

        /// <summary>
        /// Resets the enumerator to the beginning of the list
        /// </summary>
        public void Reset()
        {
            this.m_Iindex = -1;
        }
    }
}

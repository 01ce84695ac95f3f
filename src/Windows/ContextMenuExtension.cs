/*
 * Defines a shortcut-menu extension for the host. Menu ids come from one counter shared by all
 * extensions, and Popup subscribers are called through FirePopup. A native context object is
 * created with the first registration and destroyed with the last. Disposing while that native
 * object is alive throws, so every AddRegistration must be matched by a RemoveRegistration first.
 */
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;


namespace EvnoTec.ZaldeLix.Windows
{
	public class ContextMenuExtension : Menu, IDisposable
	{
		static ContextMenuExtension ()
		{
			// IssueMenuId increments before returning, so the first id given out is 1001.
			m_menuID = 1000;
		}

		public unsafe ContextMenuExtension (): base()
		{
			this.m_imp = null;
			this.m_title = "";
		}

		private static uint m_menuID;

		public event EventHandler Popup
        {
            add
            {
                this.m_pPopupEvent += value;
            }
            remove
            {
                this.m_pPopupEvent -= value;
            }
        }
        private EventHandler m_pPopupEvent;

        unsafe private void ThrowIfStillRegistered()
        {
            if (this.m_imp != null)
                throw new InvalidOperationException ("Menu extension was not unregistered");
        }

        protected virtual void Dispose(bool disposing)
        {
            // Raises InvalidOperationException while a registration still holds the native object.
            if (disposing)
                ThrowIfStillRegistered();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal void FirePopup(EventArgs e)
        {
            // With no subscribers the event is null and nothing is raised.
            this.m_pPopupEvent?.Invoke(this, e);
        }

        internal IList<IMenuItem> getMenuItems()
        {
            return this.m_menuItems;
        }
		
		internal override uint IssueMenuId()
		{
			m_menuID ++;
			return m_menuID;
		}

        public string Title
        {
            get
            {
                return this.m_title;
            }
            set
            {
                this.m_title = value;
            }
        }
		private string m_title;
        unsafe private ContextMenuExtImpl* m_imp;

        /// <summary>
        /// How many shortcut menus of the host the extension is registered with; the native
        /// context lives while there is one.
        /// </summary>
        private int m_registrations;

        internal unsafe ContextMenuExtImpl* GetImpObj()
        {
            return this.m_imp;
        }

        /// <summary>
        /// The native context the host shows, created for the first registration.
        /// </summary>
        internal unsafe ContextMenuExtImpl* AddRegistration()
        {
            if (this.m_imp == null)
            {
                // The native object takes 16 bytes; when allocation yields null, the pointer stays
                // null while the count still rises.
                ContextMenuExtImpl* imp = (ContextMenuExtImpl*)Module1.@new(16ul);
                this.m_imp = imp != null ? Module1.ContextMenuExtImpl_Construct(imp, this) : null;
            }
            this.m_registrations++;
            return this.m_imp;
        }

        /// <summary>
        /// After the last registration is removed, the native context is released, so the
        /// extension can be disposed.
        /// </summary>
        internal unsafe void RemoveRegistration()
        {
            // Example: with two registrations, the first removal leaves 1 and returns; the second
            // reaches 0 and frees the native object.
            if (--this.m_registrations > 0 || this.m_imp == null)
                return;
            Module1.ContextMenuExtImpl_Destruct(this.m_imp);
            // The size passed to delete matches the 16 bytes allocated.
            Module1.delete(this.m_imp, 16ul);
            this.m_imp = null;
        }
	}
}

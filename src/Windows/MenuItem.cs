using System;
using System.Drawing;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;
using System.Collections;

namespace EvnoTec.ZaldeLix.Windows
{
	/// <summary>
	/// Summary description for MenuItem.
	/// </summary>
	public class MenuItem : Menu,IMenuItem
	{
		private string m_text;
		private string m_value;
		private bool m_enabled;
		private bool m_visible;
		private bool m_checked;
		private Icon m_icon;
		/// <summary>
		/// Compared with the id given to OnCommand; both constructors set it to 0, and the owner
		/// issues the item its id (MenuID) when the host builds the menu.
		/// </summary>
		private uint m_id;//for command menu item

		private EventHandler m_pClickEvent;
		
		/// <summary>
		/// Constructs a new MenuItem object
		/// </summary>
		public MenuItem(string value, Icon icon)
		{	
			m_text = value;
			m_visible = true;
			m_enabled = true;
			m_checked = false;
			m_value = "";
			m_id = 0;//for command menu item
			m_icon = icon;
		}
		/// <summary>
		/// Constructs a new MenuItem object
		/// </summary>
		public MenuItem(string value)
		{	
			// This constructor leaves the icon null.
			m_text = value;
			m_visible = true;
			m_enabled = true;
			m_checked = false;
			m_value = "";
			m_id = 0;//for command menu item
		}
        public virtual event EventHandler Click
        {
            add { m_pClickEvent += value; }
            remove { m_pClickEvent -= value; }
        }

		/// <summary>
		/// Raises the Click event
		/// </summary>
		internal virtual void OnClicked(EventArgs e)
		{
			// With no subscribers, a click does nothing.
			if (m_pClickEvent != null) m_pClickEvent(this, e);
		}
        /// <summary>
        /// Forwards to the virtual OnClicked so overrides also run for calls made through
        /// IMenuItem.
        /// </summary>
        void IMenuItem.OnClicked(EventArgs e)
        {
            this.OnClicked(e);
        }
		/// <summary>
		/// Raises the Click event
		/// </summary>
        internal void OnCommand(uint id)
		{
			// An item with children never matches the id itself: it passes the id down to every
			// child recursively, and only leaf items whose id matches raise Click. A child that is
			// not a MenuItem throws InvalidCastException.
			if ( this.MenuItems.Count != 0 )
			{
                IEnumerator ie = this.MenuItems.GetEnumerator();
				{
                    if (ie.MoveNext())
                    {
                        do
                        {
                            ((MenuItem)ie.Current).OnCommand(id);
                        }
                        while (ie.MoveNext());
                    }
				}
			}	
			else
			if ( id == m_id)
			{	
				OnClicked(EventArgs.Empty);	
			}
			return;
		}

	    #region Properties

		/// <summary>
		/// The command id the owner menu issued to the item when the host last built the menu.
		/// </summary>
		internal uint MenuID
		{
			get { return m_id; }
			set { m_id = value; }
		}

        IEnumerable<IMenuItem> IMenuItem.Items
        {
            get { return (IEnumerable<IMenuItem>)MenuItems; }
        }

	    /// <summary>
		/// Specifies whether the item is enabled or disabled
		/// </summary>
		public virtual bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		/// <summary>
		/// Specifies the icon that is displayed on the menu item
		/// </summary>
		public virtual Icon Icon
		{
			get { return m_icon; }
			set 
			{
				// Anything other than exactly 16x16 throws ArgumentException, and a null value
				// fails on value.Size. The constructor taking an icon stores it without this
				// check.
				Size size = new Size(16, 16);	
                if (value.Size != size)
                {
                    throw new ArgumentException("Icons must be 16x16 pixel in size.");
                }
				m_icon = value;
			}	
		}

		/// <summary>
		/// Specifies whether the menu item is clicked (checked)
		/// </summary>
		public virtual bool Checked
		{
			get { return m_checked; }
			set { m_checked = value; }

		}

		/// <summary>
		/// Specifies whether the item is visible or not
		/// </summary>
		public virtual bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}

		/// <summary>
		/// Gets or sets the text of the MenuItem
		/// </summary>
		public virtual string Text
		{
			get { return m_text; }
			set { m_text = value;}
		}
	   
		#endregion	
	}

}

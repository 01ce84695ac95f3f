using System.Collections.Generic;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows
{
	/// <summary>
    /// Base class for a menu that holds any number of menu items
    /// </summary>
    public abstract class Menu
    {
        /// <summary>
        /// Created empty in the constructor, so it is never null for derived menus.
        /// </summary>
        internal IList<EvnoTec.ZaldeLix.Runtime.IMenuItem> m_menuItems;

        /// <summary>
        /// Basic constructor of the class. Creates a new menu
        /// with no items
        /// </summary>
        protected Menu()
        {
            this.m_menuItems = new List<IMenuItem>();
        }
		
		
		/// <summary>
		/// Default returns 0; menus that need distinct item ids override this.
		/// </summary>
		virtual internal uint IssueMenuId()
		{
			return 0;
		}

        /// <summary>
        /// Gets the collection of menu items of this menu
        /// </summary>
        public MenuItemCollection MenuItems
        {
            get
            {
                return new MenuItemCollection(this);
            }
        }
    }
}

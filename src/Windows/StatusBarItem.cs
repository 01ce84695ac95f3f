namespace EvnoTec.ZaldeLix.Windows {
using EvnoTec.ZaldeLix.Runtime;
using System;
using System.Windows.Forms;
using System.Reflection;

/// <summary>Represents a item of the status-bar.</summary>
[EvnoTec.ZaldeLix.Runtime.Wrapper("ZcStatusBarItem")]
public class StatusBarItem : EvnoTec.ZaldeLix.Runtime.DisposableWrapper {
	private EventHandler m_EHpDeletedEvent;
	private StatusBarMouseDownEventHandler m_SBMDEHpMouseDownEvent;

	public event System.EventHandler Deleted {
		  // Combine and Remove are not synchronized, so subscribing from several threads at once
		  // can lose handlers.
		  add { m_EHpDeletedEvent = (EventHandler) System.Delegate.Combine(m_EHpDeletedEvent, value); }
		  remove { m_EHpDeletedEvent = (EventHandler) System.Delegate.Remove(m_EHpDeletedEvent, value); }
	}

	public event StatusBarMouseDownEventHandler MouseDown {
		  add { m_SBMDEHpMouseDownEvent = (StatusBarMouseDownEventHandler) System.Delegate.Combine(m_SBMDEHpMouseDownEvent, value); }
		  remove { m_SBMDEHpMouseDownEvent = (StatusBarMouseDownEventHandler) System.Delegate.Remove(m_SBMDEHpMouseDownEvent, value); }
	}

	internal unsafe ZcStatusBarItem* GetImpObj() {
		IntPtr a = base.UnmanagedObject;
		return (ZcStatusBarItem*)(a.ToPointer());
	}

	protected StatusBarItem(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) {
	}

	protected StatusBarItem() {
	}

	/// <summary>
	/// Factory used by the wrapper layer, which decides whether this wrapper owns and deletes the
	/// native item.
	/// </summary>
	internal static StatusBarItem Create(IntPtr unmanagedPointer, bool autoDelete) {
		return new StatusBarItem(unmanagedPointer, autoDelete);
	}

	/// <summary>
	/// Tell any listeners that we've been deleted.
	/// </summary>
	internal void FireDeleted(EventArgs e) {
		// Checked because raising an event with no subscribers would throw on the null delegate.
		if( m_EHpDeletedEvent != null ) {
			m_EHpDeletedEvent(this, e);
		}
	}

	internal void FireMouseDown(StatusBarMouseDownEventArgs e) {
		if( m_SBMDEHpMouseDownEvent != null ) {
			m_SBMDEHpMouseDownEvent(this, e);
		}
	}

    private int GetMenuID(MenuItem menuItem)
    {
        int menuId = 0;
        try
        {
            Type menuItemType = menuItem.GetType();
            // Reads the non-public MenuID property through reflection.
            PropertyInfo pi = menuItemType.GetProperty("MenuID", BindingFlags.Instance | BindingFlags.NonPublic);
            menuId = (int)pi.GetValue(menuItem, null);
        }
        catch (Exception)
        {
            menuId = 0;
        }

        return menuId;
        
    }

}
}

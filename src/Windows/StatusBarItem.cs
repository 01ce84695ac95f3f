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

	/// <summary>Gets or sets whether the item answers the mouse.</summary>
	public unsafe bool Enabled {
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		get { return GetImpObj()->IsEnabled(); }
		[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		set { GetImpObj()->Enable(value); }
	}

	/// <summary>Gets or sets whether the item is shown in the status bar.</summary>
	public unsafe bool Visible {
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		get { return GetImpObj()->IsVisible(); }
		[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		set { GetImpObj()->SetVisible(value); }
	}

	/// <summary>Gets or sets the text shown when the mouse rests on the item.</summary>
	public unsafe string ToolTipText {
		get { return GetImpObj()->GetToolTipText(); }
		set { GetImpObj()->SetToolTipText(value); }
	}

	/// <summary>
	/// Gets or sets the item's icon. The getter gives a new Icon over the handle the item keeps,
	/// or null when it has none.
	/// </summary>
	public unsafe System.Drawing.Icon Icon {
		get {
			HICON__* hIcon = GetImpObj()->GetIcon();
			return hIcon == null ? null : System.Drawing.Icon.FromHandle(new IntPtr(hIcon));
		}
		set {
			GetImpObj()->SetIcon(value == null ? null : (HICON__*)value.Handle.ToPointer());
		}
	}

	/// <summary>
	/// The wrapper that hears the native item's clicks and deletion: the one registered with it,
	/// else a new one made by the factory and registered.
	/// </summary>
	internal static unsafe StatusBarItem FromNative(ZcStatusBarItem* item, Func<IntPtr, StatusBarItem> create) {
		StatusBarItem wrapper = item->GetManagedItem() as StatusBarItem;
		if( wrapper == null ) {
			wrapper = create(new IntPtr(item));
			item->SetManagedItem(wrapper);
		}
		return wrapper;
	}

	/// <summary>
	/// An item the host has not taken yet is destroyed with its wrapper.
	/// </summary>
	protected override unsafe void DeleteUnmanagedObject() {
		ZcStatusBarItem* item = GetImpObj();
		if( item != null ) {
			Module1.ZcStatusBarItem_Destruct(item);
			Module1.delete(item, 8ul);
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
        catch (System.Exception)
        {
            menuId = 0;
        }

        return menuId;
        
    }

}
}

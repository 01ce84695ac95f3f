/*
 * A WinForms Control that hosts a native group control through the pointer that GetImpObj returns.
 * FireGroupControlEvent maps a GroupControlEventIndex to the FocusChanged, HiddenChanged or ReSize
 * handlers. On a chevron click it first toggles the folded height through SetHeight. Removing the
 * last handler of an event calls ZdUiGroupControl.FireEvents with that event's code. Adding a
 * handler makes no native call. Both dispose paths clear the native pointer before the base
 * Control dispose runs.
 */
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
  [Wrapper("CZdUiGroupCtrl")]
  public partial class GroupControl : Control
  {
    public unsafe event FocusChangedEventHandler FocusChanged
    {
      add
      {
        m_pFocusChangedEvent = (FocusChangedEventHandler)Delegate.Combine(m_pFocusChangedEvent, value);
      }
      remove
      {
        FocusChangedEventHandler pFocusChangedEvent = (FocusChangedEventHandler)Delegate.Remove(m_pFocusChangedEvent, value);
        m_pFocusChangedEvent = pFocusChangedEvent;
        // Only when the last handler is removed does the native control get FireEvents with this
        // event's code, 1.
        if (null == pFocusChangedEvent)
        {
          ZdUiGroupControl.FireEvents(GetImpObj(), 1);
        }
      }
    }

    public unsafe event HiddenChangedEventHandler HiddenChanged
    {
      add
      {
        m_pHiddenChangedEvent = (HiddenChangedEventHandler)Delegate.Combine(m_pHiddenChangedEvent, value);
      }
      remove
      {
        HiddenChangedEventHandler pHiddenChangedEvent = (HiddenChangedEventHandler)Delegate.Remove(m_pHiddenChangedEvent, value);
        m_pHiddenChangedEvent = pHiddenChangedEvent;
        // Same rule as FocusChanged, with code 4.
        if (null == pHiddenChangedEvent)
        {
          ZdUiGroupControl.FireEvents(GetImpObj(), 4);
        }
      }
    }

    public unsafe event GroupControlEventHandler ReSize
    {
      add
      {
        m_pReSizeEvent = (GroupControlEventHandler)Delegate.Combine(m_pReSizeEvent, value);
      }
      remove
      {
        GroupControlEventHandler pReSizeEvent = (GroupControlEventHandler)Delegate.Remove(m_pReSizeEvent, value);
        m_pReSizeEvent = pReSizeEvent;
        // Same rule as FocusChanged, with code 2.
        if (null == pReSizeEvent)
        {
          ZdUiGroupControl.FireEvents(GetImpObj(), 2);
        }
      }
    }

    private unsafe void DisposeManaged()
    {
      ReleaseResources();
    }

    public GroupControl()
    {
    }

    /// <summary>
    /// Casts the hosted pointer to the native CZdUiGroupCtrl type that the Wrapper attribute names.
    /// </summary>
    public unsafe void SetActive([MarshalAs(UnmanagedType.U1)] bool bActive)
    {
      ZdUiGroupControl.SetActive((CZdUiGroupCtrl*)GetImpObj(), bActive);
    }

    internal void FireGroupControlEvent(GroupControlEventIndex index)
    {
      switch (index)
      {
      // Show and Hide share HiddenChanged; the bool argument is true when the group is hidden and
      // false when it is shown.
      case GroupControlEventIndex.Show:
        if (null != m_pHiddenChangedEvent)
        {
          m_pHiddenChangedEvent(this, false);
          return;
        }
        return;
      case GroupControlEventIndex.Hide:
        if (null != m_pHiddenChangedEvent)
        {
          m_pHiddenChangedEvent(this, true);
          return;
        }
        return;
      // Height changes before the handlers run, so ReSize subscribers see the new Height.
      case GroupControlEventIndex.ChevronClick:
        SetHeight();
        if (null != m_pReSizeEvent)
        {
          m_pReSizeEvent(this, EventArgs.Empty);
          return;
        }
        return;
      // Consumed without raising any event.
      case GroupControlEventIndex.TitleButtonClick:
        return;
      case GroupControlEventIndex.FocusChange:
        if (null != m_pFocusChangedEvent)
        {
          m_pFocusChangedEvent(this);
          return;
        }
        return;
      case GroupControlEventIndex.Resize:
        if (null != m_pReSizeEvent)
        {
          m_pReSizeEvent(this, EventArgs.Empty);
        }
        return;
      default:
        break;
      }
      // Reached only by values that no case above handles; Debug.Assert reports this in debug
      // builds only.
      Debug.Assert(false, "Invalid Event Index");
    }

    internal void UpdateTitleBar()
    {
      OnUpdateTitleBar();
    }

    /// <summary>
    /// An empty hook that UpdateTitleBar calls; subclasses override it to react to title updates.
    /// </summary>
    protected virtual void OnUpdateTitleBar()
    {
    }

    public string Title
    {
      get
      {
        return m_sTitle;
      }
    }

    public unsafe int RestoredHeight
    {
      set
      {
        // Only the native control gets the value; m_iRestoreHeight, which SetHeight uses, is not
        // changed here.
        ZdUiGroupControl.SetRestoreHeight(GetImpObj(), value);
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // The return inside try still runs the finally block, so base.Dispose(true) runs and the
      // second block is skipped.
      if (disposing)
      {
        try
        {
          DisposeManaged();
          return;
        }
        finally
        {
          base.Dispose(true);
        }
      }
      try
      {
        ReleaseResources();
      }
      finally
      {
        base.Dispose(false);
      }
    }

    /// <summary>
    /// The native group control this control hosts; null until one is attached.
    /// </summary>
    internal unsafe ZcMgGroupControl* GetImpObj()
    {
      return m_pControl;
    }

    /// <summary>
    /// A chevron click folds the group to its header, keeping its height to restore, or unfolds
    /// it to that height again.
    /// </summary>
    private void SetHeight()
    {
      // Example: with Height 300 and a header height of 24, folding stores 300 and shrinks the
      // control to 24; the next chevron click sets Height back to 300.
      if (!m_bMinimized)
      {
        m_iRestoreHeight = Height;
        Height = m_iHeaderHeight;
      }
      else
      {
        Height = m_iRestoreHeight;
      }
      m_bMinimized = !m_bMinimized;
    }

    private unsafe void ReleaseResources()
    {
      m_pControl = null;
    }

    private string m_sTitle;

    private FocusChangedEventHandler m_pFocusChangedEvent;

    private HiddenChangedEventHandler m_pHiddenChangedEvent;

    private GroupControlEventHandler m_pReSizeEvent;

    private unsafe ZcMgGroupControl* m_pControl;

    private bool m_bMinimized;

    private bool m_bHidden;

    private bool m_bUseDialogTheme;

    private int m_iHeaderHeight;

    private int m_iRestoreHeight;
  }
}

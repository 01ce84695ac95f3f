/*
 * A disposable button on a GroupControl header that holds click handlers, a tooltip, a managed
 * Bitmap and a native CBitmap pointer. Native code gets a function pointer from
 * GetCallbackAddress, built from m_invoker, and calls ButtonCallback. ButtonCallback raises Click
 * only when a handler is attached and m_bEnable is true. Parent is meant to be set once. Disposing
 * releases the handlers, the tooltip and both bitmap references.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.Internal
{
  public class GroupControlHeaderButton : IDisposable
  {
    public event EventHandler Click
    {
      add
      {
        m_pClickHandler = (EventHandler)Delegate.Combine(m_pClickHandler, value);
      }
      remove
      {
        m_pClickHandler = (EventHandler)Delegate.Remove(m_pClickHandler, value);
      }
    }

    /// <summary>
    /// References are only set to null; the Bitmap is not disposed here.
    /// </summary>
    private unsafe void ReleaseResources()
    {
      m_pClickHandler = null;
      m_sToolTip = null;
      m_pBitmap = null;
      m_pBMPHolder = null;
    }

    private void DisposeManaged()
    {
      ReleaseResources();
    }

    internal unsafe void ButtonCallback(CWnd* pWnd)
    {
      // pWnd is ignored. A click is dropped when no handler is attached or the button is disabled.
      if (null != m_pClickHandler && m_bEnable)
      {
        m_pClickHandler(this, EventArgs.Empty);
      }
    }

    internal unsafe CBitmap* GetBitmap()
    {
      return m_pBMPHolder;
    }

    internal unsafe void* GetCallbackAddress()
    {
      // The m_invoker field keeps the delegate reachable while the button lives, which the native
      // pointer needs. GetFunctionPointerForDelegate throws if m_invoker is null.
      IntPtr functionPointerForDelegate = Marshal.GetFunctionPointerForDelegate(m_invoker);
      return functionPointerForDelegate.ToPointer();
    }

    public GroupControl Parent
    {
      get
      {
        return m_pParent;
      }
      internal set
      {
        // Debug.Assert checks that the parent is set only once, and only in debug builds; release
        // builds overwrite it.
        Debug.Assert(null == m_pParent);
        m_pParent = value;
      }
    }

    public bool Enabled
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return m_bEnable;
      }
    }

    public string ToolTip
    {
      get
      {
        return m_sToolTip;
      }
      set
      {
        m_sToolTip = value;
      }
    }

    public Bitmap Bitmap
    {
      get
      {
        return m_pBitmap;
      }
    }

    internal uint Cookie
    {
      get
      {
        return m_nCookie;
      }
      set
      {
        m_nCookie = value;
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        DisposeManaged();
        return;
      }
      ReleaseResources();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private EventHandler m_pClickHandler;

    private uint m_nCookie;

    private string m_sToolTip;

    private Bitmap m_pBitmap;

    private unsafe CBitmap* m_pBMPHolder;

    private Delegate m_invoker;

    private bool m_bEnable;

    private bool m_bInitialized;

    private GroupControl m_pParent;

    internal unsafe delegate void InvokeHandler(CWnd* pCwnd);
  }
}

/*
 * A WinForms ListView subclass that declares events for cell editing, column label editing, item
 * checks and right clicks on a column header. It also nests a column collection type and managed
 * layouts of Win32 list-view and header structures. The collection has list-style Add, AddRange,
 * Insert and Remove overloads for both ColumnHeader and ExColumnHeader. The layouts nest inside
 * one another: NMLVCUSTOMDRAW holds an NMCUSTOMDRAW, which holds an NMHDR and a RECT.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Internal.Forms
{
  public class ExListView : ListView
  {
    /// <summary>
    /// Shares CellEditEventHandler with BeforeCellEdit and HideCellEdit, so handlers for all three
    /// receive a ListViewCellEditEventArgs.
    /// </summary>
    public event ExListView.CellEditEventHandler AfterCellEdit
    {
      add
      {
      }
      remove
      {
      }
    }

    public event LabelEditEventHandler AfterColumnLabelEdit
    {
      add
      {
      }
      remove
      {
      }
    }

    public event ItemCheckEventHandler AfterItemCheck
    {
      add
      {
      }
      remove
      {
      }
    }

    public event ExListView.CellEditEventHandler BeforeCellEdit
    {
      add
      {
      }
      remove
      {
      }
    }

    public event LabelEditEventHandler BeforeColumnLabelEdit
    {
      add
      {
      }
      remove
      {
      }
    }

    /// <summary>
    /// Uses the WinForms ColumnClickEventHandler, whose arguments carry the index of the clicked
    /// column.
    /// </summary>
    public event ColumnClickEventHandler ColumnRightClick
    {
      add
      {
      }
      remove
      {
      }
    }

    public event ExListView.CellEditEventHandler HideCellEdit
    {
      add
      {
      }
      remove
      {
      }
    }

    public event LabelEditEventHandler HideColumnLabelEdit
    {
      add
      {
      }
      remove
      {
      }
    }

    /// <summary>
    /// The overloads follow ListView.ColumnHeaderCollection, with extra ExColumnHeader variants for
    /// Add, AddRange and Insert.
    /// </summary>
    public class ExColumnHeaderCollection
    {
      public ExColumnHeaderCollection(ExListView owner, ListView.ColumnHeaderCollection columns)
      {
      }

      public ExColumnHeaderCollection(ExListView owner)
      {
      }

      public virtual ColumnHeader Add(string str, int width, HorizontalAlignment textAlign)
      {
        return new ColumnHeader();
      }

      public virtual int Add(ColumnHeader value)
      {
        return 0;
      }

      public virtual int Add(ExColumnHeader value)
      {
        return 0;
      }

      public virtual void AddRange(ColumnHeader[] values)
      {
      }

      public virtual void AddRange(ExColumnHeader[] values)
      {
      }

      public virtual void Clear()
      {
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Contains(ColumnHeader value)
      {
        return true;
      }

      public int IndexOf(ColumnHeader value)
      {
        return 0;
      }

      public virtual void Insert(int index, string str, int width, HorizontalAlignment textAlign)
      {
      }

      public virtual void Insert(int index, ColumnHeader val)
      {
      }

      public virtual void Insert(int index, ExColumnHeader val)
      {
      }

      public virtual void Remove(ColumnHeader column)
      {
      }

      public virtual void RemoveAt(int index)
      {
      }
    }

    /// <summary>
    /// Edges of a Win32 RECT. It is public, unlike the other layouts, and serves as the rc field of
    /// NMCUSTOMDRAW.
    /// </summary>
    public class RECT
    {
      public RECT()
      {
      }

      public int left;

      public int top;

      public int right;

      public int bottom;
    }

    protected class POINT
    {
      public POINT()
      {
      }

      public int x;

      public int y;
    }

    protected class NMHDR
    {
      public NMHDR()
      {
      }

      public IntPtr hwndFrom;

      public int idFrom;

      public int code;
    }

    protected class HDHITTESTINFO
    {
      public HDHITTESTINFO()
      {
      }

      /// <summary>
      /// Created with the object and readonly, so pt itself cannot be replaced, though its x and y
      /// can change; LVHITTESTINFO.pt starts as null instead.
      /// </summary>
      public readonly ExListView.POINT pt = new ExListView.POINT();

      public int flags;

      public int iItem;
    }

    protected class LVCOLUMNW
    {
      public LVCOLUMNW()
      {
      }

      public int mask;

      public int fmt;

      public int cx;

      public IntPtr pszText;

      public int cchTextMax;

      public int iSubItem;

      public int iImage;

      public int iOrder;
    }

    protected class LVHITTESTINFO
    {
      public LVHITTESTINFO()
      {
      }

      public ExListView.POINT pt;

      public int flags;

      public int iItem;

      public int iSubItem;
    }

    /// <summary>
    /// The fields follow the Win32 NMCUSTOMDRAW order. hdr and rc are null until they are assigned.
    /// </summary>
    protected class NMCUSTOMDRAW
    {
      public NMCUSTOMDRAW()
      {
      }

      public ExListView.NMHDR hdr;

      public int dwDrawStage;

      public IntPtr hdc;

      public ExListView.RECT rc;

      public int dwItemSpec;

      public int uItemState;

      public IntPtr lItemlParam;
    }

    protected class NMHEADERW
    {
      public NMHEADERW()
      {
      }

      public ExListView.NMHDR hdr;

      public int iItem;

      public int iButton;

      /// <summary>
      /// In Win32 this points at the header item's HDITEMW data; here it is kept as a raw IntPtr.
      /// </summary>
      public IntPtr pitem;
    }

    protected class NMLVCUSTOMDRAW
    {
      public NMLVCUSTOMDRAW()
      {
      }

      /// <summary>
      /// Nests the generic custom-draw data as the first member, as Win32 does, then adds text
      /// colours and a sub-item index.
      /// </summary>
      public ExListView.NMCUSTOMDRAW nmcd;

      /// <summary>
      /// clrText and clrTextBk hold Win32 COLORREF values, laid out as 0x00BBGGRR.
      /// </summary>
      public uint clrText;

      public uint clrTextBk;

      public int iSubItem;
    }

    public delegate void CellEditEventHandler(object sender, ListViewCellEditEventArgs ea);
  }
}

/*
 * Holds whether an extracted table is inserted, its title, its table style and a notification
 * flag, and serializes them. The style is kept as a drawing object id but saved by name, so it is
 * resolved against the working database both when writing and when reading. Title and notification
 * are written only alongside a chosen style, and read back only when a style name is present.
 */
using System;
using System.Runtime.Serialization;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.DataExtraction
{

  /// <summary>
  /// Sett, get and serialize table options
  /// </summary>

  [System.Serializable]
  internal class TableSettings : ISerializable
  {
    private bool m_bInsertTable;
    private bool m_bNotify;
    private string m_strTitle;
    private ObjectId m_tableStyle;

    /// <summary>
    /// Defaults are insert on, notify on, an empty title and no style.
    /// </summary>
    public TableSettings()
    {
      m_strTitle = "";
      m_tableStyle = ObjectId.Null;
      m_bInsertTable = true;
      m_bNotify = true;
    }

    /// <summary>
    /// Reads back what GetObjectData writes; the table style is found again by name in the
    /// working drawing (none when it has no style of that name), and title and notification keep
    /// their defaults when no style was saved.
    /// </summary>
    protected TableSettings(SerializationInfo info, StreamingContext c)
      : this()
    {
      m_bInsertTable = SerializationUtil.GetBoolean("InsertTable", info);
      string styleName = SerializationUtil.GetString("TableStyleName", info);
      // An empty name means no style was saved, so title and notify keep the defaults set by
      // this().
      if (styleName.Length > 0)
      {
        Database db = EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase;
        if (null != db)
        {
          using (ReadOnlyTransaction tr = new ReadOnlyTransaction(db))
          {
            DBDictionary styles = tr.GetObject(db.TableStyleDictionaryId) as DBDictionary;
            // A name missing from this drawing's table style dictionary leaves the style as
            // ObjectId.Null, while title and notification are still read.
            if (null != styles && styles.Contains(styleName))
              m_tableStyle = styles.GetAt(styleName);
          }
        }
        m_strTitle = SerializationUtil.GetString("title", info);
        m_bNotify = SerializationUtil.GetBoolean("notify", info);
      }
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      if (null != info)
      {
        info.AddValue("InsertTable", this.m_bInsertTable);
        // With no style chosen, only InsertTable is written, which is why the reader ties title
        // and notification to the style name.
        if(m_tableStyle != ObjectId.Null)
        {
          using(ReadOnlyTransaction tr = new ReadOnlyTransaction(EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase))
          {
            if(null != tr)
            {
              TableStyle pTableStyle = (TableStyle) tr.GetObject(m_tableStyle);
              if(null!= pTableStyle)
                info.AddValue("TableStyleName", pTableStyle.Name);
            }
          }
          info.AddValue("title", this.m_strTitle);
          info.AddValue("notify", this.m_bNotify);
        }
      }
    }

    public string Title
    {
      get
      {
        return m_strTitle;
      }
      set
      {
        m_strTitle = value;
      }
    }

    public ObjectId TableStyle
    {
      get
      {
        return m_tableStyle;
      }
      set
      {
        m_tableStyle = value;
      }
    }

    public bool IsInsertTable
    {
      get
      {
        return m_bInsertTable;
      }
      set
      {
        m_bInsertTable = value;
      }
    }
    public bool IsNotificationActive
    {
      get
      {
        return m_bNotify;
      }
      set
      {
        m_bNotify = value;
      }
    }
  }

}

/*
 * Takes a one-time snapshot of a drawing's file facts (name, folder, times, size) and its summary
 * information (title, author, editing time, custom properties) when it is built. The getters only
 * return those stored values. File facts are filled only when the drawing's file name points to an
 * existing file; otherwise they keep their defaults (null, DateTime.MinValue, 0).
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
  using System;
  using System.IO;
  using System.Collections.Generic;
  using System.Collections;
  using EvnoTec.ZaldeLix.ApplicationServices;
  using EvnoTec.ZaldeLix.DatabaseServices;

  internal class DwgSummaryCacheItem
  {
    int m_nSize;
    double m_nTotalMinutes;
    string m_strFilename, m_strDirectory;
    string m_strTitle, m_strSubject, m_strAuthor, m_strKeywords;
    string m_strComments, m_strHyperlinkBase, m_strLastSavedBy;
    string m_strRevisionNumber;
    DateTime m_dtAccess, m_dtCreate, m_dtWrite;
    Dictionary<string,string> m_customProps;

    public DwgSummaryCacheItem(Database db)
    {
      FileInfo info = string.IsNullOrEmpty(db.Filename) ? null :
        new FileInfo(db.Filename);
      if (null != info && info.Exists)
      {
        m_strFilename = info.Name;
        m_strDirectory = info.DirectoryName;
        m_dtAccess = info.LastAccessTime; 
        m_dtCreate = info.CreationTime; 
        m_dtWrite = info.LastWriteTime;
        m_nSize = (int)info.Length;
      }

      if (null != db)
      {
        m_strTitle = db.SummaryInfo.Title;
        m_strSubject = db.SummaryInfo.Subject;
        m_strAuthor = db.SummaryInfo.Author;
        m_strKeywords = db.SummaryInfo.Keywords;
        m_strComments = db.SummaryInfo.Comments;
        m_strHyperlinkBase = db.SummaryInfo.HyperlinkBase;
        m_strLastSavedBy = db.SummaryInfo.LastSavedBy;
        m_strRevisionNumber = db.SummaryInfo.RevisionNumber;
        // Stores the total editing time in minutes; 1.5 hours of editing gives 90.
        m_nTotalMinutes = db.Tdindwg.TotalMinutes;

        IDictionaryEnumerator iter = db.SummaryInfo.CustomProperties;

        if (null != iter)
        {
          while (iter.MoveNext())
          {
            // The dictionary is created only when at least one custom property exists, so
            // CustomProperties is null for a drawing without any.
            if (null == m_customProps)
              m_customProps = new Dictionary<string,string>();

            // Entries with a null key or value are skipped. Keys that turn into the same text keep
            // the last value.
            if (null != iter.Key && null != iter.Value)
            {
              m_customProps[iter.Key.ToString()] = iter.Value.ToString();
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns string.Empty both when the drawing has no custom properties and when the key is
    /// absent.
    /// </summary>
    public string GetCustomProperty(string key)
    {
      Dictionary<string,string> props = m_customProps;
      if (null != props && props.ContainsKey(key))
      {
        return m_customProps[key];
      }
      return string.Empty;
    }   

    public string Filename
    {
      get {return m_strFilename;}
    }
    
    public string Directory
    {
      get {return m_strDirectory;}
    }

    public string DwgTitle
    {
      get { return m_strTitle; }
    }

    public string DwgSubject
    {
      get { return m_strSubject; }
    }

    public string DwgAuthor
    {
      get { return m_strAuthor; }
    }

    public string DwgKeywords
    {
      get { return m_strKeywords; }
    }

    public string DwgComments
    {
      get { return m_strComments; }
    }

    public string DwgHyperlinkBase
    {
      get { return m_strHyperlinkBase; }
    }

    public string DwgLastSavedBy
    {
      get { return m_strLastSavedBy; }
    }

    public string DwgRevisionNumber
    {
      get { return m_strRevisionNumber; }
    }

    public DateTime AccessTime
    {
      get { return m_dtAccess; }
    }

    public DateTime CreationTime
    {
      get { return m_dtCreate; }
    }

    public DateTime WriteTime
    {
      get { return m_dtWrite; }
    }

    public int Filesize
    {
      get { return m_nSize; }
    }

    public double DwgTotalEditingTime
    {
      get { return m_nTotalMinutes; }
    }

    public Dictionary<string,string> CustomProperties
    {
      get { return m_customProps; }
    }
  }
}

using System;
using System.Collections;
using System.Data;
using System.Text;

namespace EvnoTec.ZaldeLix.DataExtraction
{
  /////////////////////////////////////////////////////////////////////////////////////////////
  // Special Comparer to check if two DataRows contain non-null ("1") or null ("0") values


  internal class RowNullColumnComparer : IHashCodeProvider
  {
    private RowValueComparer m_valueMatcher;
    /// <summary>
    /// With a null column list no value matcher is created, and GetHashCode then fails when it
    /// dereferences the matcher.
    /// </summary>
    public RowNullColumnComparer(ArrayList valueMatchColumns)
    {
      // This is the IComparer to check if we need difference tables
      if (null != valueMatchColumns) {
        m_valueMatcher = new RowValueComparer(valueMatchColumns);
      }
    }

    public virtual int GetHashCode(object obj)
    {
      // A non-DataRow argument becomes null and fails when the row's table is read.
      return GetHashCode(obj as DataRow);
    }

    /// <summary>
    /// Hash combines the value matcher's hash with one character per column, "0" for DBNull and "1"
    /// otherwise; for example matcher hash 42 over three columns with the middle one null hashes
    /// the string "42101".
    /// </summary>
    public int GetHashCode(DataRow dr)
    {
      int hashIdx = m_valueMatcher.GetHashCode(dr);
      var sBinbuf = new StringBuilder(hashIdx.ToString());

      foreach (DataColumn dc in dr.Table.Columns)
      {
        if (typeof(DBNull) == dr[dc.Ordinal].GetType())
          sBinbuf.Append("0");
        else
          sBinbuf.Append("1");
      }
      return sBinbuf.ToString().GetHashCode();
    }
  }
}

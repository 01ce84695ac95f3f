/*
 * Holds the output format, target file name and export switch for writing extracted data to a
 * file. It round-trips them through ISerializable under the keys "OutputExt", "ExportFileName" and
 * "ExportFile".
 */
using System.Runtime.Serialization;

using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.DataExtraction
{

  /// <summary>
  /// Sett, get and serialize export options
  /// </summary>

  [System.Serializable]
  internal class ExtractToFileSettings : ISerializable
  {
    private string m_strFileName;
    private AdoOutput.OutputType m_OutputExt;
    private bool m_bExportFile;

    /// <summary>
    /// Leaves the file name null and the export flag false.
    /// </summary>
    public ExtractToFileSettings()
    {
    }

    /// <summary>
    /// If reading any key throws SerializationException, all three fields fall back together to CSV
    /// system default, an empty name and no export, discarding values already read.
    /// </summary>
    protected ExtractToFileSettings(SerializationInfo info, StreamingContext c)
    {
      try
      {
        m_OutputExt = (AdoOutput.OutputType)info.GetInt32("OutputExt");
        m_strFileName = info.GetString("ExportFileName");
        m_bExportFile = info.GetBoolean("ExportFile");
      }
      catch (SerializationException)
      {
        m_OutputExt = AdoOutput.OutputType.csvSystemDefault;
        m_strFileName = "";
        m_bExportFile = false;
      }
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("OutputExt", m_OutputExt);
      info.AddValue("ExportFileName", m_strFileName);
      info.AddValue("ExportFile", m_bExportFile);
    }

    internal string FileName
    {
      get
      {
        return m_strFileName;
      }
      set
      {
        m_strFileName = value;
      }
    }

    internal AdoOutput.OutputType Ext
    {
      get
      {
        return m_OutputExt;
      }
      set
      {
        m_OutputExt = value;
      }
    }

    internal bool IsExportFile
    {
      get
      {
        return m_bExportFile;
      }
      set
      {
        m_bExportFile = value;
      }
    }

  }

}

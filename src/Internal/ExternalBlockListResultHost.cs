/*
 * Holds a collection of block display items and a file path. getBlocksFromExternalFile records the
 * given path and returns the collection, creating an empty one first if none is set, but it does
 * not read that file. setBlockDataSource can replace the collection, with null as well.
 */
using System.Collections.ObjectModel;

namespace EvnoTec.ZaldeLix.Internal
{
  public class ExternalBlockListResultHost
  {
    public ObservableCollection<BlockDisplayItem> getBlockDataSource()
    {
      return this.m_dataSource;
    }

    public string getBlockListRequestFileInfo()
    {
      return this.m_fullPathName;
    }

    public ObservableCollection<BlockDisplayItem> getBlocksFromExternalFile(string fullPathName)
    {
      if (null == this.m_dataSource)
      {
        this.m_dataSource = new ObservableCollection<BlockDisplayItem>();
      }
      this.m_fullPathName = fullPathName;
      return this.m_dataSource;
    }

    public void setBlockDataSource(ObservableCollection<BlockDisplayItem> dataSource)
    {
      this.m_dataSource = dataSource;
    }

    public ExternalBlockListResultHost()
    {
      this.m_fullPathName = "";
      this.m_dataSource = null;
    }

    private string m_fullPathName;

    private ObservableCollection<BlockDisplayItem> m_dataSource;
  }
}

/*
 * Keeps one summary item per Database, built the first time it is asked for and kept until Clear.
 * Each custom property name seen in any cached drawing gets one descriptor, shared by every
 * drawing. Clear removes those descriptors from the DBObject type descriptor before emptying both
 * maps, so properties added earlier disappear along with the cache.
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
  using System.Collections.Generic;
  using EvnoTec.ZaldeLix.ComponentModel;
  using EvnoTec.ZaldeLix.DatabaseServices;

  internal class DwgSummaryCache
  {
    protected static Dictionary<Database, DwgSummaryCacheItem> m_cache = 
      new Dictionary<Database, DwgSummaryCacheItem>();

    protected static Dictionary<string, DwgCustomPropertyDescriptor> 
      m_customProperties = 
      new Dictionary<string, DwgCustomPropertyDescriptor>();
                                                                                
    public static void Clear()
    {
      if (null != TypeManager.Instance)
      {
        ITypeDescriptor td = TypeManager.Instance[typeof(DBObject)];

        if (null != td && null != m_customProperties)
        {
          foreach (DwgCustomPropertyDescriptor prop in 
            m_customProperties.Values)
          {
            td.RemoveProperty(prop);
          }
        }
      }
      
      if (null != m_customProperties) 
        m_customProperties.Clear(); 
      if (null != m_cache) 
        m_cache.Clear();
    }

    public static DwgSummaryCacheItem GetInfo(Database db)
    {
      DwgSummaryCacheItem item = null;
      // Items are never refreshed, so an item shows the file and its summary as they were on the
      // first request for that database.
      if (null != m_cache && !m_cache.TryGetValue(db, out item))
      {
        item = new DwgSummaryCacheItem(db);

        m_cache.Add(db, item); 

        if (null != item && null != item.CustomProperties)
        {
          foreach (string key in item.CustomProperties.Keys)
          {
            // A name already known from another drawing keeps its existing descriptor, so there is
            // one descriptor per name across all drawings.
            if (null != m_customProperties && 
              !m_customProperties.ContainsKey(key))
            {
              m_customProperties.Add(key, 
                new DwgCustomPropertyDescriptor(key));
            }
          }
        }
      }     
      
      return item;
    }
  }
}

/*
 * Gives each database object a read-only value for the last access time of its drawing's file,
 * taken from the per-database summary cache. An object with no database gives null.
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
  using System;
  using EvnoTec.ZaldeLix.DatabaseServices;
  using Ex = EvnoTec.ZaldeLix.Runtime.Exception;


  internal class DwgAccessedPropertyDescriptor 
    : DwgSummaryPropertyDescriptorBase<DwgAccessedPropertyDescriptor,System.DateTime>              
  {
    #region Constructor

    public DwgAccessedPropertyDescriptor()
      : base("AcDxDwgSummaryDwgAccessed", new Attribute[0]) {}

    #endregion

    protected override object GetValueInternal(object component)
    {
      DBObject entity = component as DBObject;
      if (null != entity)
      {
        DwgSummaryCacheItem item = DwgSummaryCache.GetInfo(entity.Database);
        if (null != item)
          return item.AccessTime;
      }

      return null;
    }

  }
}

/*
 * Base for read-only properties that show drawing summary data on every DBObject. T is the derived
 * descriptor type, so Init can create it and add one instance to the DBObject type descriptor. The
 * initialized flag is static per closed generic type, so each derived descriptor is added only
 * once. GetValue passes only objects that belong to a database on to GetValueInternal and gives
 * null for the rest. SetValue throws.
 */
namespace EvnoTec.ZaldeLix.DataExtraction
{
  using System;
  using System.ComponentModel;
  using EvnoTec.ZaldeLix.ComponentModel;
  using EvnoTec.ZaldeLix.DatabaseServices;
  using Ex = EvnoTec.ZaldeLix.Runtime.Exception;

  internal abstract class DwgSummaryPropertyDescriptorBase<
    T, TPropType> :PropertyDescriptorBase<DBObject, TPropType> 
    where T : PropertyDescriptor , new()
  {
    private static bool m_initialized = false;
    private object m_lastValue = null;

    #region Constructor
    protected DwgSummaryPropertyDescriptorBase(string globalName, 
      Attribute[] att) : base(globalName, att) { }
    #endregion

    public override string DisplayName
    {
      // Name serves as the resource key, so the shown name depends on a matching entry in the
      // local resources.
      get { return LocalResources.GetString(Name); }
    }

    public override string Category
    {
      get { return LocalResources.GetString("Drawing.Category");}
    }

    public override object GetValue(object component)
    {
      DBObject entity = component as DBObject;
      if (null != entity && null != entity.Database)
      {
        object val = GetValueInternal(component);
        m_lastValue = val;
        return val;
      }
      return null;
    }

    public static void Init()
    {
      if (!m_initialized)
      {
        T eprop = new T();
        TypeManager.Instance[typeof(DBObject)].AddProperty(eprop);
        m_initialized = true;
      }
    }

    protected abstract object GetValueInternal(object component);

    public override void SetValue(object component, object value)
    {
        throw new Exception("The method or operation is not implemented.");
    }
  }
}

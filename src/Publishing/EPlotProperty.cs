/*
 * Holds one named property value with optional category, type and units strings plus a list of
 * namespaced attributes. Both constructors create an empty attribute collection, so Attributes is
 * never null. The parameterless one leaves every string null, and the other sets only name and
 * value. The string setters never change state: assigning the current value does nothing and any
 * other value throws. So category, type and units stay null on every instance, and only attributes
 * can be added after construction.
 */
using System;

namespace EvnoTec.ZaldeLix.Publishing
{

public sealed class EPlotProperty
{

  // Fields
  string m_Scategory;
  string m_Sname;
  string m_Stype;
  string m_Sunits;
  string m_Svalue;
  EPlotAttributeCollection m_attributes;

  // Constructors
  public EPlotProperty(string name, string val)
  {
    this.m_Sname = name;
    this.m_Svalue = val;
    this.m_Stype = null;
    this.m_Sunits = null;
    this.m_Scategory = null;
    this.m_attributes = new EPlotAttributeCollection();
  }

  public EPlotProperty()
  {
    this.m_Sname = null;
    this.m_Svalue = null;
    this.m_Stype = null;
    this.m_Sunits = null;
    this.m_Scategory = null;
    this.m_attributes = new EPlotAttributeCollection();
  }

  // Methods
  public void AddEplotAttribute(EPlotAttribute att)
  {
    // The collection's Add ignores null, so a null attribute is dropped without error.
    this.m_attributes.Add(att);
  }

  public void AddEPlotAttribute(string ns, string nsUrl, string attName, string attValue)
  {
    // EPlotAttribute takes the namespace pair first, then name and value, matching this method's
    // argument order.
    EPlotAttribute ePlotAttribute = new EPlotAttribute(ns, nsUrl, attName, attValue);
    this.m_attributes.Add(ePlotAttribute);
  }

  // Properties
  public string Category
  {
    get
    {
      return this.m_Scategory;
    }
    
    set
    {
      // String != compares contents, so re-assigning an equal string, or null while the field is
      // still null, passes silently; e.g. a property named "a" accepts Name = "a" and throws on
      // "b".
      if(value != m_Scategory) {
        throw new EvnoTec.ZaldeLix.Runtime.Exception();
      }
    }
  }

  public string Name
  {
    get
    {
      return this.m_Sname;
    }
    
    set
    {
      if(value != m_Sname) {
        throw new EvnoTec.ZaldeLix.Runtime.Exception();
      }
    }
  }

  public string Type
  {
    get
    {
      return this.m_Stype;
    }
    
    set
    {
      if(value != m_Stype) {
        throw new EvnoTec.ZaldeLix.Runtime.Exception();
      }
    }
  }

  public string Units
  {
    get
    {
      return this.m_Sunits;
    }
    
    set
    {
      if(value != m_Sunits) {
        throw new EvnoTec.ZaldeLix.Runtime.Exception();
      }
    }
  }

  public string Value
  {
    get
    {
      return this.m_Svalue;
    }
    
    set
    {
      if(value != m_Svalue) {
        throw new EvnoTec.ZaldeLix.Runtime.Exception();
      }
    }
  }

  public EPlotAttributeCollection Attributes
  {
    get
    {
      EPlotAttributeCollection ePlotAttributeCollection;
      unsafe 
      {
        ePlotAttributeCollection = m_attributes;
      }
      return ePlotAttributeCollection;
    }
  }
}

}

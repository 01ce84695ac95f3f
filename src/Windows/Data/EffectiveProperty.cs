/*
 * Abstract PropertyDescriptor that also exposes TrueValues for one property of a change-notifying
 * component. The private constructor passes only the property name to the base, with no
 * attributes, and assigns none of the fields. The descriptor reports itself writable, never
 * resettable or serialised, and without change events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace EvnoTec.ZaldeLix.Windows.Data
{
  public abstract class EffectiveProperty : PropertyDescriptor, ITrueValueAble
  {
    private string msId;
    private bool mbCollection;
    private Type mType;
    private IDataItemCache mCachedValues;
    private TrueValues mTrueValues;
    private INotifyPropertyChanged mComponent;

    private EffectiveProperty(INotifyPropertyChanged component, string propertyName, 
      string collectionId, bool bCollection)
        : base(propertyName, null)
    {
    }

    public TrueValues TrueValues
    {
      get
      {
        // Built on first read from this descriptor, mComponent and Name; later reads return that
        // same instance.
        if (this.mTrueValues == null)
        {
          this.mTrueValues = new TrueValues(this, this.mComponent, this.Name);
        }
        return this.mTrueValues;
      }
    }

    #region PropertyDescriptor Implementations

    public override bool SupportsChangeEvents
    {
      get
      {
        return false;
      }
    }
    
    public override Type PropertyType
    {
      get
      {
        return this.mType;
      }
    }
    
    public override Type ComponentType
    {
      get
      {
        // Reports EffectiveProperties as the component type, not the component's own type.
        Type result = typeof(EffectiveProperties);
        GC.KeepAlive(this);
        return result;
      }
    }
    
    public override bool IsReadOnly
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Does nothing, consistent with CanResetValue always returning false.
    /// </summary>
    public override void ResetValue(object component)
    {
    }

    public override bool CanResetValue(object component)
    {
      return false;
    }

    public override bool ShouldSerializeValue(object component)
    {
      return false;
    }

    #endregion

  }
}

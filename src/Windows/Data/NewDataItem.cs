/*
 * Wraps one selectable entry used by the data item collections. The entry is built from a native
 * dynamic object reached through a pointer, from an object id stored as a fast integer, or from a
 * managed name/value pair. Name, IsByLayer and IsByBlock first look for a dynamic property of the
 * same name. Failing that, they compare the stored name with the reserved ByLayer and ByBlock
 * strings, which are fetched once from the database and cached in static fields. SortOrder uses
 * the same strings, plus the default lineweight text, to rank names. Equality compares object ids
 * first, then name and value, then the base comparison. Dispose clears the name and value before
 * the base releases the wrapped object.
 */
using System;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Colors;
using System.Reflection;
using System.Windows;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public unsafe class NewDataItem : DynamicObjectBase, IInvalidateProperty, INamedValue, IDataItem
    {
        #region Constructors
        /// <summary>
        /// Native-object form: the name stays null, so Name reads it from the object's Name
        /// property. AddClassName records the object's type name in Selection.
        /// </summary>
        public unsafe NewDataItem(ZcDiDynamicObject* pDataItem) : base((ZcRxObject*)pDataItem)
        {
            // flag turns true only after every step succeeds. Otherwise the finally block disposes
            // the base before the exception leaves the constructor; the other constructors repeat
            // this pattern.
            bool flag = false;
            try
            {
                mObjectIdAsFastInt = 0L;
                mbNameHasChanged = false;
                AddClassName();

                mbIsEnabled = true;
                mbIsVisible = true;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        public unsafe NewDataItem(ZcDiDynamicObject* pDataItem, string name) : base((ZcRxObject*)pDataItem)
        {
            bool flag = false;
            try
            {
                mDataItemName = name;
                mObjectIdAsFastInt = 0L;
                mbNameHasChanged = false;
                AddClassName();

                mbIsEnabled = true;
                mbIsVisible = true;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Managed form with no native object (the base gets 0): Name and Value come straight from
        /// the arguments, and AddClassName is not called.
        /// </summary>
        public unsafe NewDataItem(string name, object value) : base(0L)
        {
            bool flag = false;
            try
            {
                mDataItemName = name;
                mValue = value;
                mObjectIdAsFastInt = 0L;
                mbNameHasChanged = false;
                mbIsEnabled = true;
                mbIsVisible = true;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Unlike the two shorter pointer constructors, this one skips AddClassName.
        /// </summary>
        public unsafe NewDataItem(ZcDiDynamicObject* pDataItem, string name, object value) : base((ZcRxObject*)pDataItem)
        {
            bool flag = false;
            try
            {
                mDataItemName = name;
                mValue = value;
                mObjectIdAsFastInt = 0L;
                mbNameHasChanged = false;
                mbIsEnabled = true;
                mbIsVisible = true;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Id-only form. The name and value are empty strings, so Value returns the empty string
        /// rather than the item itself. Equals decides by this id when the other item also has a
        /// non-zero one.
        /// </summary>
        public unsafe NewDataItem(long objectIdAsFastInt) : base(0L)
        {
            bool flag = false;
            try
            {
                mObjectIdAsFastInt = objectIdAsFastInt;
                mDataItemName = "";
                mValue = "";
                mbNameHasChanged = false;
                mbIsEnabled = true;
                mbIsVisible = true;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }
        #endregion
        /// <summary>
        /// Clears the managed name and value; GC.KeepAlive keeps this object reachable until the
        /// clearing finishes. It is called from Dispose through ReleaseMembers.
        /// </summary>
        public void _NewDataItem()
        {
            this.mValue = null;
            this.mDataItemName = null;
            GC.KeepAlive(this);
        }

        #region Properties
        /// <summary>
        /// The value for this item.
        /// </summary>
        public virtual object Value
        {
            get
            {
                // With no stored value, the item itself serves as the value; this is the case for
                // the pointer-only constructors.
                object value = mValue;
                if (value != null)
                {
                    return value;
                }
                return this;
            }
        }

        public virtual long ObjectIdAsFastInt
        {
            get { return mObjectIdAsFastInt; }
            set { mObjectIdAsFastInt = value; }
        }

        public bool IsByBlock
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // A dynamic property named IsByBlock, found ignoring case, takes priority and its
                // value is cast to bool. Otherwise the result is true only when Name matches the
                // reserved ByBlock string ignoring case; a null name gives false.
                if ((null != GetProperties()))
                {

                    PropertyDescriptorCollection pdc = GetProperties();
                    String strName2 = "IsByBlock";
                    PropertyDescriptor pd = pdc.Find(strName2, true);
                    if (null != pd)
                    {
                        return (bool)pd.GetValue(this);
                    }
                }

                {

                    string name = Name;
                    if ((name != null) && (string.Compare(name, ByBlock, true) == 0))
                    {
                        return true;
                    }
                    return false;
                }
            }
        }

        public bool IsByLayer
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Same two-step rule as IsByBlock, using the IsByLayer property and the reserved
                // ByLayer string.
                if ((null != GetProperties()))
                {
                    PropertyDescriptorCollection pdc = GetProperties();
                    String strName = "IsByLayer";
                    PropertyDescriptor pd = pdc.Find(strName, true);
                    if (null != pd)
                    {
                        return (bool)pd.GetValue(this);
                    }
                }

                {
                    string name = Name;
                    if ((name != null) && (string.Compare(name, ByLayer, true) == 0))
                    {
                        return true;
                    }
                    return false;
                }
            }
        }

        public int SortOrder
        {
            get
            {
                // Worked ranks, compared ignoring case: a null name gives -1, ByLayer 1, ByBlock
                // 2, the default lineweight text 3, and any other name 4. An ascending sort
                // therefore puts unnamed items first, then ByLayer, ByBlock and the default, then
                // everything else.
                string name = Name;
                if (name == null)
                {
                    return -1;
                }
                if (string.Compare(name, ByLayer, true) == 0)
                {
                    return 1;
                }
                if (string.Compare(name, ByBlock, true) == 0)
                {
                    return 2;
                }
                return (string.Compare(name, Default, true) == 0) ? 3 : 4;
            }
        }


        /// <summary>
        /// The name for this item.
        /// </summary>
        public virtual string Name
        {
            get
            {
                // A stored non-empty name is returned as is. Otherwise the native Name property is
                // used when a native object exposes one; every other path returns null.
                if (!string.IsNullOrEmpty(mDataItemName))
                {
                    return mDataItemName;
                }

                if (null != GetProperties())
                {
                    PropertyDescriptorCollection pdc = GetProperties();
                    string strPropName = "Name";
                    PropertyDescriptor pd = pdc.Find(strPropName, true);

                    // The native property is read only when a native object is wrapped; a managed
                    // item with a null or empty name gets null.
                    if (null != pd && mpRxObject != null)
                    {
                        return pd.GetValue(this) as string;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// The display name for this item
        /// </summary>
        public string AutomationName
        {
            get
            {
                // Turns a null or empty name into an empty string, so this property never returns
                // null.
                if (string.IsNullOrEmpty(Name))
                {
                    return "";
                }

                return Name;
            }
        }

        /// <summary>
        /// The identifier for this item.
        /// </summary>
        public string Id
        {
            get
            {
                // Zero means no object id: an id of 42 gives "42", and 0 gives an empty string.
                if (ObjectIdAsFastInt != 0L)
                {
                    long val = ObjectIdAsFastInt;
                    return val.ToString();
                }
                return "";
            }
        }

        /// <summary>
        /// Indicates whether this item is currently enabled for use.
        /// </summary>
        public bool IsEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return mbIsEnabled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // PropertyChanged is raised on every set, even when the value is unchanged.
                mbIsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Indicates whether this item is visible in the GUI.
        /// </summary>
        public bool IsVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return mbIsVisible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                mbIsVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns whether two objects are equal.
        /// </summary>
        /// <param name="obj">The object to compare wiith this object.</param>
        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool Equals(object obj)
        {
            // The checks run in order. A reference match gives true, and an object that isn't a
            // NewDataItem gives false. When both ids are non-zero, the ids alone decide: ids 7 and
            // 8 are unequal even with the same name. Otherwise equal names (ordinal, where null
            // equals null) together with equal values give true. Last, the base comparison runs if
            // a native object is wrapped; an exception from it goes to the engine's handler, and
            // the result is false.
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            NewDataItem item = obj as NewDataItem;
            if (item == null)
            {
                return false;
            }
            if ((this.ObjectIdAsFastInt != 0L) && (item.ObjectIdAsFastInt != 0L))
            {
                return (this.ObjectIdAsFastInt == item.ObjectIdAsFastInt);
            }
            if (string.Equals(item.Name, this.Name) && object.Equals(item.mValue, this.mValue))
            {
                return true;
            }
            try
            {
                if (mpRxObject != null)
                    return base.Equals(obj);
            }
            catch (System.Exception ex)
            {
                RibbonUpdataEngine.NetExceptionProcess(ex);
                return false;
            } 
            return false;
        }

        public override string ToString()
        {
            // Gives the text of ObjectType: the stored value's type, or NewDataItem when no value
            // is stored.
            if (ObjectType != null)
            {
                return ObjectType.ToString();
            }
            return null;
        }

        /// <summary>
        /// Returns null here, so a plain item offers no transaction; a subclass can override this.
        /// </summary>
        public virtual IDataItemTransaction StartTransaction(OpenMode mode)
        {
            return null;
        }

        public virtual void InvalidateProperty(string propertyName)
        {
            // Raises the change notification for the named property only; no stored state changes.
            OnPropertyChanged(propertyName);
        }
        #endregion

        #region Implementation
        protected void AddClassName()
        {
            // Runs only for an item with a non-null ObjectId. The object is opened for read and
            // closed straight away, and only its managed type is used afterwards.
            if (ObjectId != ObjectId.Null)
            {
                EvnoTec.ZaldeLix.DatabaseServices.DBObject objTemp =
                    ObjectId.Open(EvnoTec.ZaldeLix.DatabaseServices.OpenMode.ForRead, true, true);
                objTemp.Close();

                Type type = objTemp.GetType();
                if (type != null)
                {
                    // Each managed type name is registered once, paired with its RX class name.
                    // Later items of the same type skip the class lookup.
                    if (!Selection.HasTypeName(type.Name))
                    {
                        EvnoTec.ZaldeLix.Runtime.RXClass rxClass = EvnoTec.ZaldeLix.Runtime.RXObject.GetClass(type);
                        if (rxClass != null)
                        {
                            string name = rxClass.Name;
                            Selection.AddTypeName(type.Name, name);
                        }
                    }
                }
            }
        }

        protected void ItemChanged(string newName)
        {
            // Only a real change updates the name, raises PropertyChanged for "name" and sets
            // NameHasChanged; passing the current name again does nothing.
            if (mDataItemName != newName)
            {
                mDataItemName = newName;
                OnPropertyChanged("name");
                mbNameHasChanged = true;
            }
        }

        protected void ItemChanged()
        {
            // Passes null as the property name, which under the PropertyChanged convention means
            // every property may have changed.
            OnPropertyChanged(null);
        }
        #endregion
        /// <summary>
        /// Gets a collection of the public dynamic properties.
        /// </summary>
        protected override unsafe PropertyDescriptorCollection GetDynamicProperties()
        {
            // When a native object is wrapped, the base supplies the properties. Otherwise the
            // properties of ObjectType are used: those of the stored value's type, or of
            // NewDataItem itself.
            if (mpRxObject != null)
            {
                return base.GetDynamicProperties();
            }

            PropertyDescriptorCollection tPropertyDescriptorCollection = TypeDescriptor.GetProperties(ObjectType);

            if (tPropertyDescriptorCollection != null)
            {
                return tPropertyDescriptorCollection;
            }

            return null;
        }


        #region Property
        internal bool NameHasChanged
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.mbNameHasChanged;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Only ItemChanged(string) sets this flag to true; nothing in this class clears
                // it, so callers reset it through this setter.
                this.mbNameHasChanged = value;
            }
        }

        internal override Type ObjectType
        {
            get
            {
                // An item built with the value 5 reports Int32; an item with no stored value
                // reports NewDataItem.
                object value = this.mValue;
                if (value != null)
                {
                    return value.GetType();
                }
                return typeof(NewDataItem);
            }
        }
        #endregion;



        #region Private
        private static string Default
        {
            get
            {
                // The text the LineWeightConverter writes for the default lineweight, computed on
                // first use and cached for every item.
                if (msDefault == null)
                {
                    TypeConverter converter = new LineWeightConverter();
                    msDefault = converter.ConvertToString(LineWeight.ByLineWeightDefault);
                }
                return msDefault;
            }
        }
        /// <summary>
        /// Static caches, filled on first read and shared by every instance.
        /// </summary>
        private static string msByLayer = null;
        private static string msByBlock = null;
        private static string msDefault = null;

        private static unsafe string ByBlock
        {
            get
            {
                if (msByBlock == null)
                {
                    // The reserved ByBlock name is fetched from the database and copied into a
                    // managed string once.
                    msByBlock = new string(ZcDb.zcdbGetReservedString(ZcDb.reservedStringEnumType.kReservedStringByBlock, true));
                }
                return msByBlock;
            }
        }

        private static unsafe string ByLayer
        {
            get
            {
                if (msByLayer == null)
                {
                    // Fetched and cached the same way as ByBlock.
                    msByLayer = new string(ZcDb.zcdbGetReservedString(ZcDb.reservedStringEnumType.kReservedStringByLayer, true));
                }
                return msByLayer;
            }
        }
        /// <summary>
        /// Set at construction or by ItemChanged; a null or empty value makes Name fall back to the
        /// native property.
        /// </summary>
        private string mDataItemName;
        private object mValue;
        /// <summary>
        /// Zero means no id, and both Id and Equals treat it that way.
        /// </summary>
        private long mObjectIdAsFastInt;
        private bool mbNameHasChanged;
        private bool mbIsEnabled;
        private bool mbIsVisible;
        private void ReleaseMembers()
        {
            this._NewDataItem();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When disposing, the managed fields are cleared first, and the finally block still
            // lets the base release its object if clearing throws. Otherwise only the base runs,
            // with false.
            if (disposing)
            {
                try
                {
                    this.ReleaseMembers();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}

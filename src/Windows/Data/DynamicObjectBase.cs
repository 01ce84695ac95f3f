using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// The base of the ribbon's data items: an item wraps a native dynamic object of the host (its
    /// properties and the database object it stands for) or, made from managed data, no native
    /// object at all.
    /// </summary>
    public abstract class DynamicObjectBase : INotifyPropertyChanged, IDisposable
    {
        internal unsafe ZcRxObject* mpRxObject;
        private readonly long mObjectIdAsLong;

        internal unsafe DynamicObjectBase(ZcRxObject* pObject)
        {
            mpRxObject = pObject;
        }

        internal DynamicObjectBase(long objectIdAsLong)
        {
            mObjectIdAsLong = objectIdAsLong;
        }

        /// <summary>
        /// The database object the native item stands for; Null for a managed item.
        /// </summary>
        public unsafe ObjectId ObjectId
        {
            get
            {
                if (mpRxObject != null)
                {
                    return ZcDiDynamicObject.ObjectIdOf((ZcDiDynamicObject*)mpRxObject);
                }
                return mObjectIdAsLong == 0L ? ObjectId.Null : new ObjectId(new IntPtr(mObjectIdAsLong));
            }
        }

        /// <summary>
        /// The type whose properties a managed item describes.
        /// </summary>
        internal virtual Type ObjectType
        {
            get { return GetType(); }
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetDynamicProperties();
        }

        /// <summary>
        /// The properties of the database object behind the native item.
        /// </summary>
        protected virtual unsafe PropertyDescriptorCollection GetDynamicProperties()
        {
            ObjectId id = ObjectId;
            if (id.IsNull)
            {
                return null;
            }
            return TypeDescriptor.GetProperties(id.ObjectClass == null ? typeof(DBObject) : id.GetObject(OpenMode.ForRead).GetType());
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            mpRxObject = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

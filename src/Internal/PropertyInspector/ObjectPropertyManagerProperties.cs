/*
 * Bridges managed database objects to the native quick-properties layer through raw pointers.
 * Static helpers turn an ObjectId or DBObject into an IUnknown pointer through
 * ObjectPropertyManagerPropertyUtility and pass it to Guts helpers that read the display name or
 * get and set one property by dispatch id. GetDynamicProperties fills a QuickPropertyObjectInfo
 * through GetProperties, then builds property descriptors from its miscellaneous category. Three
 * DisposableWrapper classes wrap the native info structs; each exposes a typed native pointer and
 * an op_Assign that hands both pointers to a native assign function.
 */
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using ZGcStub;
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using EvnoTec.ZaldeLix.Windows.Data;

namespace EvnoTec.ZaldeLix.Internal.PropertyInspector
{
    public sealed partial class ObjectPropertyManagerProperties {
        //---------------------------------------------------------
        public static unsafe bool IsDerivedFromBlockElement(RXClass cls)
        {
            unsafe
            {
                // The RXClass's native handle is reinterpreted as a ZcRxClass pointer; a zero
                // handle becomes null, and the method then returns false without querying.
                IntPtr idx = cls.UnmanagedObject;
                ZcRxClass* pCls = (ZcRxClass*)idx.ToPointer();

                if (pCls != null)
                {
                    // The base class descriptor comes from PtrToStructureHelper, and the result is
                    // whatever zcadClsInstanceOf reports for pCls against it.
                    IntPtr intPtr = PtrToStructureHelper.ZcDbBlockContentClsNative();
                    ZcRxClass* pBlkElCls = (ZcRxClass*)intPtr.ToPointer();
                    return ZcDbObjectNative.zcadClsInstanceOf(pCls, pBlkElCls);
                }
            }
            return false;
        }
        //--------------------------------------------------------
        public static unsafe string GetDisplayName(ObjectId objId)
        {
            unsafe
            {
                // Resolves the id to a native IUnknown pointer and reinterprets it for
                // GetDisplayNameGuts; both overloads share that helper and differ only in how they
                // get the pointer.
                IntPtr ptr = ObjectPropertyManagerPropertyUtility.GetIUnknownFromObjectId(objId);
                return ObjectPropertyManagerProperties.GetDisplayNameGuts((IUnknown*)ptr.ToPointer());
            }
        }
        public static unsafe string GetDisplayName(DBObject obj)
        {
            unsafe
            {
                // Same path as the ObjectId overload, but the pointer comes from a DBObject the
                // caller already holds; the false argument is forwarded as is.
                IntPtr ptr = ObjectPropertyManagerPropertyUtility.GetIUnknownFromObject(obj, false);
                return ObjectPropertyManagerProperties.GetDisplayNameGuts((IUnknown*)ptr.ToPointer());
            }
        }
        //---------------------------------------------------------
        public static bool GetMultiplePropertyGuids(RXClass cls, StringCollection GUIDs)
        {
            return false;
        }
        //---------------------------------------------------------
        // QuickProperties on single object
        [HandleProcessCorruptedStateExceptions]
        public static bool GetProperties(ObjectId objId, QuickPropertyObjectInfo objInfo)
        {
            // Any exception from GetAllProperties is swallowed and reported as false. Where the
            // runtime honors HandleProcessCorruptedStateExceptions, this includes corrupted-state
            // exceptions such as access violations. True means only that the call returned without
            // throwing.
            try
            {
                ObjectPropertyManagerProperties.GetAllProperties(objId, objInfo, true);
            }
            catch
            {
                return false;
            }
            return true;
        }
        //---------------------------------------------------------
        // QuickProperties on multiple objects
        [HandleProcessCorruptedStateExceptions]
        public static Dictionary<string, object> GetAllPropValues(DBObject component, Dictionary<string, QuickPropertyInfo> propInfos)
        {
            // res stays null if GetAllPropValuesSE throws, so a caller sees failure as a null
            // result, not an exception.
            Dictionary<string, object> res = null;
            try
            {
                res = ObjectPropertyManagerProperties.GetAllPropValuesSE(component, propInfos);
            }
            catch
            {
            }
            return res;
        }
        //---------------------------------------------------------
        // QuickProperties on multiple objects
        public static unsafe bool GetEntityProperties(QuickPropertyCategoryInfo categoryInfo)
        {
            // Passes the category's native pointer straight to the utility and returns its bool
            // unchanged.
            return ObjectPropertyManagerPropertyUtility.GetEntityProperties(categoryInfo.GetUnmanagedObject());
        }
        //---------------------------------------------------------
        // QuickProperties on single object
        public static unsafe tagVARIANT GetSpecifiedProperty(ObjectId objId, int dispId)
        {
            // dispId selects the property by its automation dispatch id; the tagVARIANT from the
            // helper is returned by value.
            IntPtr ptr = ObjectPropertyManagerPropertyUtility.GetIUnknownFromObjectId(objId);
            return ObjectPropertyManagerProperties.GetSpecifiedPropertyGuts((IUnknown*)ptr.ToPointer(), dispId);
        }
        public static unsafe void SetSpecifiedProperty(ObjectId objId, int dispId, tagVARIANT* @var)
        {
            // var points to the caller's VARIANT holding the new value; it is forwarded unchanged,
            // so it must stay valid for the whole call.
            IntPtr ptr = ObjectPropertyManagerPropertyUtility.GetIUnknownFromObjectId(objId);
            ObjectPropertyManagerProperties.SetSpecifiedPropertyGuts((IUnknown*)ptr.ToPointer(), dispId, @var);
        }
        //---------------------------------------------------------
        public static PropertyDescriptorCollection GetDynamicProperties(ObjectId objId)
        {
            // The wrapper is built over a zero pointer with autoDelete true. GetProperties'
            // success flag is not checked, so whatever Categories holds afterwards is scanned.
            QuickPropertyObjectInfo objInfo = new QuickPropertyObjectInfo(IntPtr.Zero, true);
            ObjectPropertyManagerProperties.GetProperties(objId, objInfo);

            List<QuickPropertyCategoryInfo> cis = objInfo.Categories;

            foreach (QuickPropertyCategoryInfo qpci in cis)
            {
                int cid = qpci.CategoryId;
                string name = qpci.Name;
                // Only the first category with id -2 is converted, and the method returns as soon
                // as it finds one; if no category matches, it falls through to null.
                if (cid == -2)// -2 == QPCATEG_MISC
                {
                    List<QuickPropertyInfo> pis = qpci.Properties;
                    // The array is sized to the property count, and j advances once per property,
                    // so every slot is filled; for example, three properties fill indexes 0, 1 and
                    // 2.
                    PropertyDescriptor[] pops = new PropertyDescriptor[pis.Count];

                    int j = 0;

                    foreach (QuickPropertyInfo qpi in pis)
                    {
                        int dispid = qpi.Dispid;
                        string qpiName = qpi.Name;
                        // Each descriptor is keyed by the object id and the property's dispatch
                        // id, with null as its second argument.
                        DynamicObjectPropertyDescriptor<DynamicObjectBase> pd =
                            new DynamicObjectPropertyDescriptor<DynamicObjectBase>(objId, null, dispid);
                        pops[j] = pd;
                        j++;
                    }

                    return new PropertyDescriptorCollection(pops);
                }
            }
            return null;
        }

        /// <summary>
        /// Private constructor, so code outside the class cannot create instances; callers use the
        /// static members.
        /// </summary>
        private ObjectPropertyManagerProperties()
        {
        }
    }	//ObjectPropertyManagerProperties

    //==============================================================
    [Wrapper("ZcadQuickPropertyInfo")]
    public class QuickPropertyInfo : DisposableWrapper
    {
        /// <summary>
        /// Both arguments go straight to the DisposableWrapper constructor.
        /// </summary>
        public QuickPropertyInfo(IntPtr unmanagedPointer, bool autoDelete):base(unmanagedPointer, autoDelete){ }
        //----------------------------------------------------------
        public unsafe QuickPropertyInfo op_Assign(ref QuickPropertyInfo oriInfo) {
            // Calls the native assign function with this object's pointer first and the source's
            // second, then returns this so calls can chain.
            ZcadQuickPropertyInfoNative.zcadQuickPropertyInfoOp_Assign(
                this.GetUnmanagedObject(),
                oriInfo.GetUnmanagedObject()
                );
            return this;
        }
        //--------------------------------------------------------
        // returns pointer for this class only
        internal unsafe ZcadQuickPropertyInfo* GetUnmanagedObject()
        {
            // Reinterprets the base UnmanagedObject handle as the concrete native struct pointer;
            // it is internal, so the raw pointer stays inside this assembly.
            IntPtr ptr = this.UnmanagedObject;
            return (ZcadQuickPropertyInfo*)ptr.ToPointer();
        }
    }
    //--------------------------------------------------------------
    [Wrapper("ZcadQuickPropertyCategoryInfo")]
    public class QuickPropertyCategoryInfo : DisposableWrapper
    {
        public QuickPropertyCategoryInfo(IntPtr unmanagedPointer, bool autoDelete):base(unmanagedPointer, autoDelete){ }
        public unsafe QuickPropertyCategoryInfo op_Assign(ref QuickPropertyCategoryInfo oriInfo) {
            // Same assign pattern as QuickPropertyInfo, but on the native category struct.
            ZcadQuickPropertyCategoryInfoNative.zcadQuickPropertyCatInfoOp_Assign(
                GetUnmanagedObject(),
                oriInfo.GetUnmanagedObject()
                );
            return this;
        }
        // returns pointer for this class only
        internal unsafe ZcadQuickPropertyCategoryInfo* GetUnmanagedObject()
        {
            IntPtr ptr = this.UnmanagedObject;
            return (ZcadQuickPropertyCategoryInfo*)ptr.ToPointer();
        }
    }
    //--------------------------------------------------------------
    [Wrapper("ZcadQuickPropertyObjectInfo")]
    public class QuickPropertyObjectInfo : DisposableWrapper
    {
        public QuickPropertyObjectInfo(IntPtr unmanagedPointer, bool autoDelete):base(unmanagedPointer, autoDelete){ }
        public unsafe QuickPropertyObjectInfo op_Assign(ref QuickPropertyObjectInfo oriInfo) {
            // Same assign pattern again, on the native object-info struct, with this as target and
            // oriInfo as source.
            ZcadQuickPropertyObjectInfoNative.zcadQuickPropertyObjInfoOp_Assign(
                GetUnmanagedObject(),
                oriInfo.GetUnmanagedObject()
                );

            return this;
        }
        // returns pointer for this class only
        internal unsafe ZcadQuickPropertyObjectInfo* GetUnmanagedObject()
        {
            IntPtr ptr = this.UnmanagedObject;
            return (ZcadQuickPropertyObjectInfo*)ptr.ToPointer();
        }
    }
}

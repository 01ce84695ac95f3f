using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ComponentModel;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.Internal.PropertyInspector;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.ApplicationServices;
namespace EvnoTec.ZaldeLix.Internal.PropertyInspector
{
    public sealed class ObjectPropertyManagerPropertyUtility
    {
        /// <summary>
        /// This function takes a ObjectId and converts it to an IUnknown and returns the IUnknown as an IntPtr.
        /// </summary>
        public static IntPtr GetIUnknownFromObjectId(ObjectId objId)
        {
            // Null until Open succeeds, so finally closes only an opened object.
            DBObject obj = null;
            IntPtr pIUnk = IntPtr.Zero;
            try
            {
                obj = objId.Open(OpenMode.ForRead);

                // Let's make sure that the Open worked.
                if (null == obj)
                    return pIUnk;
                // Without a COM counterpart, IntPtr.Zero is returned.
                if (null == obj.ZcadObject)
                    return pIUnk;

                // GetIUnknownForObject adds a reference, so the caller owns the returned pointer
                // and must release it.
                pIUnk = Marshal.GetIUnknownForObject(obj.ZcadObject);
            }
            finally
            {
                // If we got the obj before the expection
                // then we need to make sure that obj does
                // not get locked forever. To make sure that
                // this does not happen we will call close
                // here in the finally clause.
                if (null != obj)
                {
                    // Close runs on every path, including the early returns, so the object is
                    // never left open.
                    obj.Close();
                }
            }
            return pIUnk;
        }

        // Make this utility class non-instantiatable by hiding the default constructor.
        private ObjectPropertyManagerPropertyUtility()
        {
        }
    }
}

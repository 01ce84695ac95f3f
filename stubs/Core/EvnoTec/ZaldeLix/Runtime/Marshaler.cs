// Stand-in for the host's Runtime library: copies values between managed objects and native memory.
using System;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Runtime
{
    public static class Marshaler
    {
        /// <summary>
        /// A new native resbuf chain that holds the values.
        /// </summary>
        public static unsafe IntPtr TypedValuesToResbuf(TypedValue[] values)
        {
            return (IntPtr)resbuf.Create(values);
        }

        /// <summary>
        /// Copies the native full subentity path at the pointer; a null pointer gives an empty path.
        /// </summary>
        public static unsafe FullSubentityPath CopyToManagedFullSubentityPath(IntPtr unmanagedPointer)
        {
            return ZcDbFullSubentPath.Value((ZcDbFullSubentPath*)unmanagedPointer.ToPointer());
        }

        /// <summary>
        /// The value of the first item of the native resbuf at the pointer; null for an empty one.
        /// </summary>
        public static unsafe object ResbufToObject(IntPtr resbufPointer)
        {
            TypedValue[] values = resbuf.Values((resbuf*)resbufPointer.ToPointer());
            return values.Length == 0 ? null : values[0].Value;
        }

        /// <summary>
        /// Stores the value as the first item of the native resbuf at the pointer.
        /// </summary>
        public static unsafe void ObjectToResbuf(object value, IntPtr resbufPointer)
        {
            TypedValue[] values = resbuf.Values((resbuf*)resbufPointer.ToPointer());
            values[0] = new TypedValue(ZcDiSysVar.TypeCodeOf(value), value);
        }
    }
}

// Stand-in for the host's drawing database: a field, text whose value the host evaluates from its
// field code.
using System;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class Field : RXObject
    {
        public unsafe Field(string fieldCode)
            : base((IntPtr)ZcDbField.create(fieldCode), true)
        {
        }

        protected internal Field(IntPtr unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        public unsafe string GetFieldCode()
        {
            return ((ZcDbField*)UnmanagedObject.ToPointer())->fieldCode();
        }
    }
}

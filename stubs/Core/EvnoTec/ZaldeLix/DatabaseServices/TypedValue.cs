// Stand-in for the host's drawing database: a value with its DXF type code.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public TypedValue(int typeCode)
            : this(typeCode, null)
        {
        }

        public short TypeCode { get; }
        public object Value { get; }

        public override string ToString()
        {
            return "(" + TypeCode + "," + Value + ")";
        }
    }
}

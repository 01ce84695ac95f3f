// Stand-in for the Jet OLE DB server: a command parameter of an OLE DB type (OleDbType's numbers). Its
// value is converted to that type when the command runs, as the provider does.
using System;
using System.Globalization;

namespace EvnoTec.ZaldeLix.OleDb32
{
    internal sealed class JetParameter : IOleDbParameter
    {
        private readonly string m_name;
        private readonly int m_type;

        public JetParameter(string name, int oleDbType)
        {
            m_name = name;
            m_type = oleDbType;
            Direction = 1; // ParameterDirection.Input
        }

        public object Value { get; set; }

        public int Direction { get; set; }

        /// <summary>
        /// The value as the data file keeps it: converted to the parameter's type; DBNull for NULL.
        /// </summary>
        internal object StoredValue()
        {
            if (Value == null)
            {
                throw JetDbMgr.Error(JetDbMgr.DB_E_PARAMNOTOPTIONAL, "No value given for one or more required parameters.");
            }
            Type type = ClrType(m_type);
            if (Value is DBNull || type == null || type.IsInstanceOfType(Value))
            {
                return Value;
            }
            try
            {
                return type == typeof(Guid) ? new Guid(Convert.ToString(Value, CultureInfo.InvariantCulture)) : Convert.ChangeType(Value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                throw JetDbMgr.Error(JetDbMgr.DB_E_CANTCONVERTVALUE, "Data type mismatch in criteria expression (parameter " + m_name + ").");
            }
        }

        /// <summary>
        /// The .NET type of an OleDbType number; null for Empty, Variant and the interface types.
        /// </summary>
        private static Type ClrType(int oleDbType)
        {
            switch (oleDbType)
            {
                case 2: return typeof(short);
                case 3: case 10: return typeof(int);
                case 4: return typeof(float);
                case 5: return typeof(double);
                case 6: case 14: case 131: case 139: return typeof(decimal);
                case 7: case 64: case 133: case 135: return typeof(DateTime);
                case 8: case 129: case 130: case 200: case 201: case 202: case 203: return typeof(string);
                case 11: return typeof(bool);
                case 16: return typeof(sbyte);
                case 17: return typeof(byte);
                case 18: return typeof(ushort);
                case 19: return typeof(uint);
                case 20: return typeof(long);
                case 21: return typeof(ulong);
                case 72: return typeof(Guid);
                case 128: case 204: case 205: return typeof(byte[]);
                case 134: return typeof(TimeSpan);
                default: return null;
            }
        }
    }
}

// Stand-in for the Jet OLE DB server (the Jet 4.0 / ACE 12 provider behind OleDb32's interfaces): its
// manager coclass, which makes the connections, commands and parameters. A connection's data file (the
// Data Source of its init string, e.g. an .mdb, .accdb or .xls path) is kept as an SQLite database,
// through Microsoft.Data.Sqlite: Jet SQL runs on it with positional ? parameters, and failures come back
// as COM errors with the provider's HRESULT and message.
using System;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.OleDb32
{
    public class JetDbMgr : IJetDbMgr
    {
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int DB_E_ERRORSINCOMMAND = unchecked((int)0x80040E14);
        internal const int DB_E_PARAMNOTOPTIONAL = unchecked((int)0x80040E10);
        internal const int DB_E_CANTCONVERTVALUE = unchecked((int)0x80040E07);
        internal const int DB_E_NOTSUPPORTED = unchecked((int)0x80040E53);
        internal const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public IOleDbConnection CreateOleDbConnection(string bstrInitString)
        {
            return new JetConnection(bstrInitString);
        }

        public IOleDbCommand CreateOleDbCommand(string bstrCommandString, IOleDbConnection pOleDbConn)
        {
            return new JetCommand(bstrCommandString, (JetConnection)pOleDbConn);
        }

        public IOleDbParameter CreateOleDbParameter(string bstrParam, int OleDbType)
        {
            return new JetParameter(bstrParam, OleDbType);
        }

        internal static COMException Error(int hresult, string message)
        {
            return new COMException(message, hresult);
        }
    }
}

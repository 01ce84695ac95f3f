/*
 * IJetDbMgr creates connections from an init string, commands bound to a connection, and
 * parameters typed by an int code. A connection also makes commands and returns schema tables by
 * Guid. A command's Parameters collection takes new or existing parameters. ExecuteNonQuery
 * returns an int, and ExecuteReader returns a reader that steps through rows with Read and returns
 * column values by name through GetObject.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.OleDb32
{
    public interface IJetDbMgr
    {
        IOleDbConnection CreateOleDbConnection(string bstrInitString);
        IOleDbCommand CreateOleDbCommand(string bstrCommandString, IOleDbConnection pOleDbConn);
        /// <summary>
        /// OleDbType is a plain int here, so any integer compiles, even one that names no type.
        /// </summary>
        IOleDbParameter CreateOleDbParameter(string bstrParam, int OleDbType);
    }

    public interface IOleDbConnection
    {
        void Open();
        void Close();
        object GetOleDbSchemaTable(Guid schema, object[] restrictions);
        /// <summary>
        /// State is a plain int, not an enum, so callers compare it against numeric codes.
        /// </summary>
        int State { get; }
        IOleDbCommand CreateCommand();
    }

    public interface IOleDbCommand
    {
        string CommandText { get; set; }
        IOleDbParameterCollection Parameters { get; }
        int CommandType { get; set; }
        int ExecuteNonQuery();
        IOleDbDataReader ExecuteReader();
    }


    public interface IOleDbParameter
    {
        object Value { get; set; }
        int Direction { get; set; }
    }


    public interface IOleDbParameterCollection
    {
        IOleDbParameter Add(string bstrParameterName, int lOleDbType);
        IOleDbParameter AddParam(IOleDbParameter pOleDbParam);
    }
    
    public interface IOleDbDataReader
    {
        bool Read();
        object GetObject(string bstrName);
        void Close();
    }
}

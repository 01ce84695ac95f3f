/*
 * Thin facade over an OleDb32 command from the shared CJetDbMgr: the public constructor creates
 * one on the connection's inner object, the internal one adopts an existing one, and every
 * property and execute call forwards to it.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace EvnoTec.ZaldeLix.OleDb64
{
	public sealed class OleDbCommand : IDisposable
	{
		private OleDb32.IOleDbCommand m_Self;

		public string CommandText
		{
			get
			{
				return this.m_Self.CommandText;
			}
			set
			{
				this.m_Self.CommandText = value;
			}
		}

		public CommandType CommandType
		{
			get
			{
				// Cast by numeric value onto System.Data.CommandType; for example, 4 is
				// StoredProcedure.
				return (CommandType)this.m_Self.CommandType;
			}
			set
			{
				this.m_Self.CommandType = (int)value;
			}
		}

		public OleDbParameterCollection Parameters
		{
			get
			{
				// Returns a new wrapper on each read, so two reads give different objects.
				return new OleDbParameterCollection(this.m_Self.Parameters);
			}
		}

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			this.m_Self = CJetDbMgr.GetJetDbMgr().CreateOleDbCommand(cmdText, connection.GetOleDbConnection());
		}

		internal OleDbCommand(OleDb32.IOleDbCommand Self)
		{
			this.m_Self = Self;
		}

		private void ReleaseManaged()
		{
		}

		public int ExecuteNonQuery()
		{
			return this.m_Self.ExecuteNonQuery();
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(this.m_Self.ExecuteReader());
		}

		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.ReleaseManaged();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

/*
 * Thin facade over an OleDb32 connection created by the shared CJetDbMgr, forwarding open, close,
 * state and schema queries; OleDbCommand reaches the inner object through GetOleDbConnection.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace EvnoTec.ZaldeLix.OleDb64
{
	public sealed class OleDbConnection : IDisposable
	{
		private OleDb32.IOleDbConnection m_Self;

		public ConnectionState State
		{
			get
			{
				// Cast by numeric value onto ConnectionState; for example, 0 is Closed and 1 is
				// Open.
				return (ConnectionState)this.m_Self.State;
			}
		}

		internal OleDb32.IOleDbConnection GetOleDbConnection()
		{
			return this.m_Self;
		}

		public OleDbConnection(string connectionString)
		{
			this.m_Self = CJetDbMgr.GetJetDbMgr().CreateOleDbConnection(connectionString);
		}

		public OleDbConnection()
		{
			this.m_Self = CJetDbMgr.GetJetDbMgr().CreateOleDbConnection("");
		}

		private void ReleaseManaged()
		{
			// Disposing closes only a connection that is not already Closed.
			if (this.State != ConnectionState.Closed)
			{
				this.m_Self.Close();
			}
		}

		public void Open()
		{
			this.m_Self.Open();
		}

		public void Close()
		{
			this.m_Self.Close();
		}

		public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
		{
			// Throws InvalidCastException if the inner result is not a DataTable.
			return (DataTable)this.m_Self.GetOleDbSchemaTable(schema, restrictions);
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

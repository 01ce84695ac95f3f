/*
 * Thin wrapper created by OleDbCommand.ExecuteReader; Read, Close and the column-name indexer each
 * forward straight to the inner OleDb32 reader.
 */
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.OleDb64
{
	public sealed class OleDbDataReader
	{
		private OleDb32.IOleDbDataReader m_Self;

		internal OleDbDataReader(OleDb32.IOleDbDataReader Self)
		{
			this.m_Self = Self;
		}

		public object this[string key]
		{
			get
			{
				return this.m_Self.GetObject(key);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Read()
		{
			return this.m_Self.Read();
		}

		public void Close()
		{
			this.m_Self.Close();
		}
	}
}

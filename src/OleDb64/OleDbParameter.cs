/*
 * Wraps an inner parameter whose Value is read and written straight through; GetOleDbParameter
 * hands that inner object to OleDbParameterCollection.Add.
 */
namespace EvnoTec.ZaldeLix.OleDb64
{
	public sealed class OleDbParameter
	{
		private OleDb32.IOleDbParameter m_Self;

		public object Value
		{
			get
			{
				return this.m_Self.Value;
			}
			set
			{
				this.m_Self.Value = value;
			}
		}

		internal OleDbParameter(OleDb32.IOleDbParameter Self)
		{
			this.m_Self = Self;
		}

		internal OleDb32.IOleDbParameter GetOleDbParameter()
		{
			return this.m_Self;
		}
	}
}

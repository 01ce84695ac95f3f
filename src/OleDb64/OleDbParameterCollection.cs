/*
 * Adds to the inner collection and wraps each result in a new OleDbParameter; an existing wrapper
 * is added by its inner object, and OleDbType is passed as int.
 */
namespace EvnoTec.ZaldeLix.OleDb64
{
	public sealed class OleDbParameterCollection
	{
		private OleDb32.IOleDbParameterCollection m_Self;

		internal OleDbParameterCollection(OleDb32.IOleDbParameterCollection Self)
		{
			this.m_Self = Self;
		}

		public OleDbParameter Add(OleDbParameter value)
		{
			return new OleDbParameter(this.m_Self.AddParam(value.GetOleDbParameter()));
		}

		public OleDbParameter Add(string parameterName, OleDbType oleDbType)
		{
			return new OleDbParameter(this.m_Self.Add(parameterName, (int)oleDbType));
		}
	}
}

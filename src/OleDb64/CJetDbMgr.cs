using System.Runtime.ExceptionServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.OleDb64
{
	/// <summary>
	/// One shared Jet manager per process, held in a static field.
	/// </summary>
	public sealed class CJetDbMgr
	{
		private static OleDb32.JetDbMgr m_JetDbMgr;

		/// <summary>
		/// Creates the shared manager on first use; every connection, command and parameter comes from it.
		/// </summary>
		public static OleDb32.IJetDbMgr GetJetDbMgr()
		{
			if (m_JetDbMgr == null)
			{
				m_JetDbMgr = new OleDb32.JetDbMgr();
			}
			return m_JetDbMgr;
		}
	}
}

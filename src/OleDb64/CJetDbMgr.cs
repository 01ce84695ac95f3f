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
	}
}

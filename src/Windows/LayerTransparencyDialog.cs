using System.Security;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows
{
	public sealed partial class LayerTransparencyDialog
	{
		/// <summary>
		/// Stored exactly as assigned; the setter applies no range check.
		/// </summary>
		private uint m_percent;

		public uint Percent
		{
			get
			{
				return m_percent;
			}
			set
			{
				m_percent = value;
			}
		}

		public LayerTransparencyDialog()
		{
		}

		/// <summary>
		/// Maps the nullable result of ShowModal to a Forms result; a null result makes .Value
		/// throw rather than count as cancel.
		/// </summary>
		public DialogResult ShowDialog()
		{
			bool? flag = ShowModal();
			return (!flag.Value) ? DialogResult.Cancel : DialogResult.OK;
		}
	}
}

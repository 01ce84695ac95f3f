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
		/// Runs the host's transparency dialog starting from Percent. On OK the chosen value (0 to
		/// 90) is in Percent.
		/// </summary>
		private bool? ShowModal()
		{
			uint percent = m_percent;
			if (Module1.zcedLayerTransparencyDialog(ref percent) == 0)
			{
				return false;
			}
			m_percent = percent;
			return true;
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

/*
 * Wraps the host's native lineweight picker. Callers set LineWeight and IncludeByBlockByLayer,
 * call ShowDialog, then read LineWeight after OK. ShowModal sends the current value to the native
 * call as an int and casts the returned int back only on a nonzero result, so a cancel leaves
 * LineWeight unchanged.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Windows
{
	public sealed partial class LineWeightDialog
	{
		private bool m_bIncludeByBlockByLayer;

		private LineWeight m_lineWeight;

		public bool IncludeByBlockByLayer
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bIncludeByBlockByLayer;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bIncludeByBlockByLayer = value;
			}
		}

		public LineWeight LineWeight
		{
			get
			{
				return m_lineWeight;
			}
			set
			{
				m_lineWeight = value;
			}
		}

		public LineWeightDialog()
		{
			// The defaults pass true for the flag and start from ByLineWeightDefault unless the
			// caller sets other values before ShowDialog.
			m_bIncludeByBlockByLayer = true;
			m_lineWeight = LineWeight.ByLineWeightDefault;
		}

		/// <summary>
		/// Runs the host's lineweight dialog starting from LineWeight. On OK the chosen line
		/// weight is in LineWeight.
		/// </summary>
		private bool? ShowModal()
		{
			int lineWeight = (int)m_lineWeight;
			if (Module1.zcedLineWeightDialog(ref lineWeight, m_bIncludeByBlockByLayer) == 0)
			{
				return false;
			}
			m_lineWeight = (LineWeight)lineWeight;
			return true;
		}

		public DialogResult ShowDialog()
		{
			bool? flag = ShowModal();
			// ShowModal returns only true or false, never null, so reading flag.Value cannot throw
			// here.
			return (!flag.Value) ? DialogResult.Cancel : DialogResult.OK;
		}
	}
}

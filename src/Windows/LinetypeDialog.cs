/*
 * Wraps the host's native linetype picker. Callers set Linetype and IncludeByBlockByLayer, call
 * ShowDialog, then read the chosen ObjectId from Linetype after OK. ShowModal copies the id into a
 * local for the native call by reference and writes it back only on a nonzero result, so a cancel
 * keeps the previous id.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.Windows
{
	public sealed partial class LinetypeDialog
	{
		private bool m_bIncludeByBlockByLayer;

		private ObjectId m_linetype;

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

		public ObjectId Linetype
		{
			get
			{
				return m_linetype;
			}
			set
			{
				m_linetype = value;
			}
		}

		public LinetypeDialog()
		{
			// With no id set by the caller, the native call starts from ObjectId.Null.
			ObjectId linetype = ObjectId.Null;
			m_linetype = linetype;
			m_bIncludeByBlockByLayer = true;
		}

		/// <summary>
		/// Runs the host's linetype dialog over the active drawing's linetypes, starting from
		/// Linetype. On OK the chosen linetype's id is in Linetype.
		/// </summary>
		private bool? ShowModal()
		{
			ObjectId linetype = m_linetype;
			if (Module1.zcedLinetypeDialog(ref linetype, m_bIncludeByBlockByLayer) == 0)
			{
				return false;
			}
			m_linetype = linetype;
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

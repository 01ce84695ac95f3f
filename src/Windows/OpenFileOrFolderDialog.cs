/*
 * Builds an OpenFileDialog from the same arguments and forwards ShowDialog to it. FileOrFoldername
 * reads back only the first chosen path, or an empty string before an OK.
 */
using System.Windows.Forms;

namespace EvnoTec.ZaldeLix.Windows
{
	public sealed class OpenFileOrFolderDialog
	{
		private OpenFileDialog m_pDialog;

		public string FileOrFoldername
		{
			get
			{
				return m_pDialog.Filename;
			}
		}

		public OpenFileOrFolderDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialog.OpenFileDialogFlags flags)
		{
			m_pDialog = new OpenFileDialog(title, defaultName, extension, dialogName, flags);
		}

		public DialogResult ShowDialog()
		{
			return m_pDialog.ShowDialog();
		}
	}
}

/*
 * Wraps the host's file navigation dialog. The constructor stores the title, default name,
 * extension, dialog name and flags, with any null string replaced by an empty one. ShowDialog
 * passes these to the native call. On OK the returned array replaces m_files. Until then m_files
 * stays null, so Filename returns an empty string and GetFilenames returns null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows
{
	public sealed partial class OpenFileDialog
	{
		/// <summary>
		/// Bit values meant to be combined with OR. The combined value goes to the native call cast
		/// to int.
		/// </summary>
		[Flags]
		public enum OpenFileDialogFlags
		{
			AllowAnyExtension = 0x4,
			SearchPathW = 0x8,
			DefaultIsFolder = 0x10,
			DoNotTransferRemoteFiles = 0x40,
			NoUrls = 0x80,
			ForceDefaultFolder = 0x100,
			NoFtpSites = 0x200,
			NoShellExtensions = 0x400,
			AllowFoldersOnly = 0x800,
			AllowMultiple = 0x1000
		}

		private string[] m_files;

		private string m_title;

		private string m_defaultName;

		private string m_ext;

		private string m_dialogName;

		private OpenFileDialogFlags m_flags;

		public string Filename
		{
			get
			{
				string[] files = m_files;
				// Only the first file is returned. An empty array from the native call makes
				// files[0] throw IndexOutOfRangeException.
				string result = (files == null) ? "" : files[0];
				return result;
			}
		}

		public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags)
		{
			if (title != null)
			{
				m_title = title;
			}
			else
			{
				m_title = "";
			}
			if (defaultName != null)
			{
				m_defaultName = defaultName;
			}
			else
			{
				m_defaultName = "";
			}
			if (extension != null)
			{
				m_ext = extension;
			}
			else
			{
				m_ext = "";
			}
			if (dialogName != null)
			{
				m_dialogName = dialogName;
			}
			else
			{
				m_dialogName = "";
			}
			m_flags = flags;
			m_files = null;
		}

		public string[] GetFilenames()
		{
			// Returns the stored array itself, so any change a caller makes to its elements is
			// also seen by Filename.
			return m_files;
		}

		/// <summary>
		/// Runs the host's file dialog with the title, default name, extensions, dialog name and
		/// flags given. On OK the chosen files are stored for Filename and GetFilenames.
		/// </summary>
		private bool? ShowModal()
		{
			string[] files;
			if (Module1.zcedGetFileNavDialog(m_title, m_defaultName, m_ext, m_dialogName, (int)m_flags, out files) == 0)
			{
				return false;
			}
			m_files = files;
			return true;
		}

		public System.Windows.Forms.DialogResult ShowDialog()
		{
			bool? flag = ShowModal();
			return (!flag.Value) ? System.Windows.Forms.DialogResult.Cancel : System.Windows.Forms.DialogResult.OK;
		}
	}
}

/*
 * Holds the settings for the host's save-file dialog, runs it through ShowDialog and keeps the
 * chosen path for Filename. Null strings given to the constructor are stored as empty strings.
 * Filename stays empty until a dialog first ends with OK.
 */
namespace EvnoTec.ZaldeLix.Windows {

using System;
using System.Windows.Forms;

public sealed partial class SaveFileDialog {
	private string m_Sfile;
	private string m_Stitle;
	private string m_SdefaultName;
	private string m_Sext;
	private string m_SdialogName;
	private SaveFileDialog.SaveFileDialogFlags m_SFDFflags;

	public SaveFileDialog(string title, string defaultName, string extension, string dialogName, SaveFileDialog.SaveFileDialogFlags flags) {
		if( title != null ) {
			m_Stitle = title;
		}
		else {
			m_Stitle = "";
		}
		if( defaultName != null ) {
			m_SdefaultName = defaultName;
		}
		else {
			m_SdefaultName = "";
		}
		if( extension != null ) {
			m_Sext = extension;
		}
		else {
			m_Sext = "";
		}
		if( dialogName != null ) {
			m_SdialogName = dialogName;
		}
		else {
			m_SdialogName = "";
		}
		m_SFDFflags = flags;
		m_Sfile = "";
	}

	/// <summary>
	/// The values are bits ORed into the native dialog flags. Value 1 is not a member, since
	/// ShowModal always sets it.
	/// </summary>
	[Flags]
	public enum SaveFileDialogFlags {
		AllowAnyExtension = 0x04,
		DefaultIsFolder = 0x10,
		DoNotWarnIfFileExist = 0x20,
		DoNotTransferRemoteFiles = 0x40,
		NoUrls = 0x80,
		ForceDefaultFolder = 0x100,
		NoFtpSites = 0x200,
		NoShellExtensions = 0x400
	}

	/// <summary>
	/// Runs the host's file dialog as a save dialog (flag 1) with the title, default name,
	/// extensions, dialog name and flags given. On OK the chosen file is in Filename.
	/// </summary>
	private bool? ShowModal() {
		string[] files;
		if( Module1.zcedGetFileNavDialog(m_Stitle, m_SdefaultName, m_Sext, m_SdialogName, (int)m_SFDFflags | 1, out files) == 0 ) {
			return false;
		}
		// Only the first returned file is kept.
		m_Sfile = files[0];
		return true;
	}

	public DialogResult ShowDialog() {
		// ShowModal returns only true or false, so Value is read without a check, and a failed
		// dialog maps to Cancel.
		return ShowModal().Value ? DialogResult.OK : DialogResult.Cancel;
	}

	public string Filename {
		get {
			return m_Sfile;
		}
	}
}
}

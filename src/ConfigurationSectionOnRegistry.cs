using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.ApplicationServices;

internal sealed partial class ConfigurationSectionOnRegistry:IConfigurationSection
{
	unsafe private HKEY__* mhKey;
	private bool mRdOnly;
	public unsafe ConfigurationSectionOnRegistry (HKEY__* hKey, bool readOnly)
	{
		this.mhKey = hKey;
		this.mRdOnly = readOnly;
	}

	/// <summary>
	/// Releases the key at most once: the handle is cleared after closing, so a second call does
	/// nothing. A failed close throws before clearing, leaving the handle set.
	/// </summary>
	public unsafe void Close ()
	{
		if (this.mhKey != null)
		{
			if (Module1.RegCloseKey (this.mhKey) != 0)
				Marshal.ThrowExceptionForHR (Marshal.GetHRForLastWin32Error ());
			this.mhKey = null;
		}
	}
	
	public bool IsReadOnly
	{
	    get
		{
			return mRdOnly;
		}
	}

	void CloseOnDispose()
	{
		this.Close ();
	}
	
	void CloseOnFinalize()
	{
		this.Close ();
	}
	
	/// <summary>
	/// Guard for mutating members; readOnly is fixed at construction and never changes.
	/// </summary>
	void throwErrorIfReadOnly()
	{
		if (this.mRdOnly)
			throw new InvalidOperationException ("The object is read-only.");
	}
	
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected void Dispose (bool disposing)
	{
		if (disposing)
		{
			this.CloseOnDispose ();
		}
		else
		{
			this.CloseOnFinalize ();
		}
	}

	public void Dispose ()
	{
		this.Dispose (true);
		GC.SuppressFinalize (this);
	}
}

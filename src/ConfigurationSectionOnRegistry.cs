/*
 * Stores configuration sections and values in the Windows registry: each section wraps one open
 * registry key handle, subsections are child keys, and properties are REG_SZ values holding
 * invariant-culture text produced and parsed by type converters. A section opened read-only
 * refuses every create, delete and write call with InvalidOperationException. Sections opened from
 * this one inherit its access mode, and each returned section owns its own handle, which Close or
 * Dispose releases.
 */
using System;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.ApplicationServices;

internal sealed partial class ConfigurationSectionOnRegistry:IConfigurationSection
{
	/// <summary>
	/// The open key; Close releases it and sets it to null, so a second Close does nothing.
	/// </summary>
	unsafe private HKEY__* mhKey;
	private bool mRdOnly;
	/// <summary>
	/// Wraps a handle that is already open, as OpenSubsection does; closing this section closes
	/// that handle.
	/// </summary>
	public unsafe ConfigurationSectionOnRegistry (HKEY__* hKey, bool readOnly)
	{
		this.mhKey = hKey;
		this.mRdOnly = readOnly;
	}

	/// <summary>
	/// Opens subKeyName under the given key, a predefined root such as HKEY_CURRENT_USER
	/// (0x80000001) or another section's key; a writable section creates the key when it is
	/// missing.
	/// </summary>
	public unsafe ConfigurationSectionOnRegistry (IntPtr hRootKey, string subKeyName, bool readOnly)
	{
		HKEY__* hKey = null;
		int result;
		fixed (char* name = subKeyName)
		{
			// A read-only section never creates the key, so a missing key fails here and surfaces
			// as a Win32Exception.
			if (readOnly)
				result = Module1.RegOpenKeyExW ((HKEY__*)hRootKey.ToPointer (), name, 0, 0x20019/*KEY_READ*/, &hKey);
			else
				result = Module1.RegCreateKeyExW ((HKEY__*)hRootKey.ToPointer (), name, 0, null, 0, 0xF003F/*KEY_ALL_ACCESS*/, null, &hKey, null);
		}
		if (result != 0)
			throw new System.ComponentModel.Win32Exception (result);
		this.mhKey = hKey;
		this.mRdOnly = readOnly;
	}

	/// <summary>
	/// The new section is always writable, and since RegCreateKeyExW also opens an existing key,
	/// creating a name that already exists just opens it.
	/// </summary>
	public unsafe IConfigurationSection CreateSubsection (string name)
	{
		this.throwErrorIfReadOnly ();
		return new ConfigurationSectionOnRegistry (new IntPtr (this.mhKey), name, false);
	}

	/// <summary>
	/// Null when the subsection does not exist.
	/// </summary>
	public unsafe IConfigurationSection OpenSubsection (string name)
	{
		HKEY__* hKey = null;
		fixed (char* subKey = name)
		{
			// Any failure, not only a missing key, yields null; the child gets the same access
			// rights as this section.
			if (Module1.RegOpenKeyExW (this.mhKey, subKey, 0, this.mRdOnly ? 0x20019/*KEY_READ*/ : 0xF003F/*KEY_ALL_ACCESS*/, &hKey) != 0)
				return null;
		}
		return new ConfigurationSectionOnRegistry (hKey, this.mRdOnly);
	}

	[return: MarshalAs (UnmanagedType.U1)]
	public unsafe bool ContainsSubsection (string name)
	{
		IConfigurationSection section = this.OpenSubsection (name);
		if (section == null)
			return false;
		// The probe section holds an open handle, so it is closed straight away.
		section.Close ();
		return true;
	}

	public unsafe void DeleteSubsection (string name)
	{
		this.throwErrorIfReadOnly ();
		fixed (char* subKey = name)
		{
			// RegDeleteTreeW removes the key together with all its subkeys and values.
			int result = Module1.RegDeleteTreeW (this.mhKey, subKey);
			if (result != 0)
				throw new System.ComponentModel.Win32Exception (result);
		}
	}

	[return: MarshalAs (UnmanagedType.U1)]
	public unsafe bool Contains (string name)
	{
		uint type;
		uint size = 0;
		fixed (char* valueName = name)
		{
			// Passing no data buffer only asks for the size, so existence is checked without
			// reading the value.
			return Module1.RegQueryValueExW (this.mhKey, valueName, null, &type, null, &size) == 0;
		}
	}

	public unsafe void Delete (string name)
	{
		this.throwErrorIfReadOnly ();
		fixed (char* valueName = name)
		{
			int result = Module1.RegDeleteValueW (this.mhKey, valueName);
			if (result != 0)
				throw new System.ComponentModel.Win32Exception (result);
		}
	}

	/// <summary>
	/// Values are kept as strings, written with the value's type converter in the invariant
	/// culture; reading converts back to the type of defaultValue, which is returned when the value
	/// is missing.
	/// </summary>
	public unsafe object ReadProperty (string name, object defaultValue)
	{
		uint type;
		uint size = 0;
		fixed (char* valueName = name)
		{
			// The first call learns the byte size; a missing value returns defaultValue before
			// anything is allocated.
			if (Module1.RegQueryValueExW (this.mhKey, valueName, null, &type, null, &size) != 0)
				return defaultValue;
			byte[] data = new byte[size];
			fixed (byte* pData = data)
			{
				int result = Module1.RegQueryValueExW (this.mhKey, valueName, null, &type, pData, &size);
				if (result != 0)
					throw new System.ComponentModel.Win32Exception (result);
			}
			// The byte count includes the stored terminator, so it is trimmed: the bytes of "12\0"
			// decode to "12\0" and become "12", which an int default then turns into 12.
			string text = System.Text.Encoding.Unicode.GetString (data, 0, (int)size).TrimEnd ('\0');
			if (defaultValue == null)
				return text;
			return System.ComponentModel.TypeDescriptor.GetConverter (defaultValue.GetType ()).ConvertFromInvariantString (text);
		}
	}

	public unsafe void WriteProperty (string name, object value)
	{
		this.throwErrorIfReadOnly ();
		string text = System.ComponentModel.TypeDescriptor.GetConverter (value.GetType ()).ConvertToInvariantString (value);
		// The terminator is written with the text, so "12" stores 6 bytes.
		byte[] data = System.Text.Encoding.Unicode.GetBytes (text + "\0");
		fixed (char* valueName = name)
		fixed (byte* pData = data)
		{
			int result = Module1.RegSetValueExW (this.mhKey, valueName, 0, 1/*REG_SZ*/, pData, (uint)data.Length);
			if (result != 0)
				throw new System.ComponentModel.Win32Exception (result);
		}
	}

	public unsafe void Close ()
	{
		if (this.mhKey != null)
		{
			int result = Module1.RegCloseKey (this.mhKey);
			if (result != 0)
				throw new System.ComponentModel.Win32Exception (result);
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

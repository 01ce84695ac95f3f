// Stand-in for the Win32 registry functions the layer calls, over the registry that Mono keeps
// for the user (Microsoft.Win32.Registry). A key handle is a native object whose state is the
// open RegistryKey; the predefined roots are their usual handle values.
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

public unsafe struct HKEY__
{
    private IntPtr m_state;

    /// <summary>
    /// The predefined handle's value, which a 32-bit int widens with its sign; 0 for other handles.
    /// </summary>
    internal static long Predefined(HKEY__* hKey)
    {
        long value = (long)hKey & 0xFFFFFFFFL;
        return value >= 0x80000000L && value <= 0x80000006L ? value : 0;
    }

    internal static RegistryKey Key(HKEY__* hKey)
    {
        switch (Predefined(hKey))
        {
            case 0x80000001: return Registry.CurrentUser;
            case 0x80000002: return Registry.LocalMachine;
        }
        // Only HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE are mapped here, unlike Win32, where every
        // predefined root, such as HKEY_CLASSES_ROOT, opens.
        return (RegistryKey)NativeHeap.State(hKey->m_state);
    }

    internal static HKEY__* Handle(RegistryKey key)
    {
        return (HKEY__*)NativeHeap.Alloc(key, (ulong)sizeof(HKEY__));
    }
}

internal unsafe partial class Module1
{
    private const int ERROR_SUCCESS = 0;
    private const int ERROR_FILE_NOT_FOUND = 2;
    private const int ERROR_MORE_DATA = 234;

    internal static int RegOpenKeyExW(HKEY__* hKey, char* subKey, uint options, int samDesired, HKEY__** result)
    {
        RegistryKey key = HKEY__.Key(hKey).OpenSubKey(new string(subKey), (samDesired & 0x20006) == 0x20006);
        if (key == null)
        {
            return ERROR_FILE_NOT_FOUND;
        }
        *result = HKEY__.Handle(key);
        return ERROR_SUCCESS;
    }

    /// <summary>
    /// This stub never writes disposition and ignores samDesired and options, unlike Win32, which
    /// reports whether the key was created or already existed.
    /// </summary>
    internal static int RegCreateKeyExW(HKEY__* hKey, char* subKey, uint reserved, char* keyClass, uint options, int samDesired, void* securityAttributes, HKEY__** result, uint* disposition)
    {
        *result = HKEY__.Handle(HKEY__.Key(hKey).CreateSubKey(new string(subKey)));
        return ERROR_SUCCESS;
    }

    /// <summary>
    /// Values are REG_SZ strings, returned as UTF-16 with their terminating zero.
    /// </summary>
    internal static int RegQueryValueExW(HKEY__* hKey, char* valueName, uint* reserved, uint* type, byte* data, uint* size)
    {
        object value = HKEY__.Key(hKey).GetValue(new string(valueName));
        if (value == null)
        {
            return ERROR_FILE_NOT_FOUND;
        }
        // Every value comes back as REG_SZ text here, and type and size must point somewhere,
        // unlike Win32, which keeps each value's own type and accepts null for both.
        byte[] bytes = System.Text.Encoding.Unicode.GetBytes(value.ToString() + "\0");
        *type = 1;
        if (data != null)
        {
            if (*size < bytes.Length)
            {
                *size = (uint)bytes.Length;
                return ERROR_MORE_DATA;
            }
            Marshal.Copy(bytes, 0, (IntPtr)data, bytes.Length);
        }
        *size = (uint)bytes.Length;
        return ERROR_SUCCESS;
    }

    internal static int RegSetValueExW(HKEY__* hKey, char* valueName, uint reserved, uint type, byte* data, uint size)
    {
        // The type argument is ignored and the data is always stored as a string, unlike Win32,
        // which stores the bytes under the given type.
        string text = new string((char*)data, 0, (int)size / 2).TrimEnd('\0');
        HKEY__.Key(hKey).SetValue(new string(valueName), text);
        return ERROR_SUCCESS;
    }

    internal static int RegDeleteValueW(HKEY__* hKey, char* valueName)
    {
        RegistryKey key = HKEY__.Key(hKey);
        string name = new string(valueName);
        if (key.GetValue(name) == null)
        {
            return ERROR_FILE_NOT_FOUND;
        }
        key.DeleteValue(name);
        return ERROR_SUCCESS;
    }

    internal static int RegDeleteTreeW(HKEY__* hKey, char* subKey)
    {
        RegistryKey key = HKEY__.Key(hKey);
        string name = new string(subKey);
        using (RegistryKey existing = key.OpenSubKey(name))
        {
            if (existing == null)
            {
                return ERROR_FILE_NOT_FOUND;
            }
        }
        key.DeleteSubKeyTree(name);
        return ERROR_SUCCESS;
    }

    internal static int RegCloseKey(HKEY__* hKey)
    {
        if (HKEY__.Predefined(hKey) != 0)
        {
            return ERROR_SUCCESS;
        }
        HKEY__.Key(hKey).Close();
        NativeHeap.Free(hKey);
        return ERROR_SUCCESS;
    }
}

// Stand-in for the host CAD's profile manager: the profiles are keys under the product's registry
// key, the current one is named by CPROFILE; making a profile current, resetting and saving one
// raise the profile notifications that the layer's profile reactor forwards.
using System;
using Microsoft.Win32;

internal static class HostProfiles
{
    public static event Action<string> CurrentProfileChanging;
    public static event Action<string> CurrentProfileChanged;
    public static event Action<string> CurrentProfileResetting;
    public static event Action<string> CurrentProfileReset;
    public static event Action<string> CurrentProfileSaving;
    public static event Action<string> CurrentProfileSaved;
    public static event Action<string> ProfileResetting;
    public static event Action<string> ProfileReset;
    public static event Action<string> ProfileSaving;
    public static event Action<string> ProfileSaved;

    public static string Current
    {
        get
        {
            object name;
            HostSystemVariables.TryGet("CPROFILE", out name);
            return (string)name;
        }
    }

    private static string KeyName(string profile)
    {
        return EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.Current.UserRegistryProductRootKey + @"\Profiles\" + profile;
    }

    public static void SetCurrent(string profile)
    {
        CurrentProfileChanging?.Invoke(profile);
        HostSystemVariables.Set("CPROFILE", profile);
        Registry.CurrentUser.CreateSubKey(KeyName(profile)).Close();
        CurrentProfileChanged?.Invoke(profile);
    }

    /// <summary>
    /// Gives the profile back its defaults: its settings are removed.
    /// </summary>
    public static void Reset(string profile)
    {
        bool current = string.Equals(profile, Current, StringComparison.OrdinalIgnoreCase);
        (current ? CurrentProfileResetting : ProfileResetting)?.Invoke(profile);
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName(profile)))
        {
            if (key != null)
            {
                key.Close();
                Registry.CurrentUser.DeleteSubKeyTree(KeyName(profile));
            }
        }
        Registry.CurrentUser.CreateSubKey(KeyName(profile)).Close();
        (current ? CurrentProfileReset : ProfileReset)?.Invoke(profile);
    }

    /// <summary>
    /// Writes the profile's key, where the host keeps the profile's settings.
    /// </summary>
    public static void Save(string profile)
    {
        bool current = string.Equals(profile, Current, StringComparison.OrdinalIgnoreCase);
        (current ? CurrentProfileSaving : ProfileSaving)?.Invoke(profile);
        Registry.CurrentUser.CreateSubKey(KeyName(profile)).Close();
        (current ? CurrentProfileSaved : ProfileSaved)?.Invoke(profile);
    }
}

// Stand-in for the host CAD's system variables: each has a value of a fixed type; setting one
// converts the value to that type and raises the changing and changed notifications.
using System;
using System.Collections.Generic;

internal static class HostSystemVariables
{
    private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
    {
        { "CPROFILE", "<<Unnamed Profile>>" },
        { "DBMOD", (short)0 },
        { "DWGPREFIX", "" },
        { "DWGNAME", "" },
        { "CVPORT", (short)2 },
        { "PERSPECTIVE", (short)0 },
        { "XREFPANELSTATE", (short)0 },
        { "PCMSTATE", 0 },
        { "POINTCLOUDBOUNDARY", (short)1 },
        { "CLAYER", "0" },
        { "OSMODE", (short)4133 },
        { "LUNITS", (short)2 },
        { "LUPREC", (short)4 },
        { "AUNITS", (short)0 },
        { "AUPREC", (short)0 },
        { "ANGBASE", 0.0 },
        { "ANGDIR", (short)0 },
        { "TRAYICONS", (short)1 },
        { "TRAYNOTIFY", (short)1 },
        { "TRAYTIMEOUT", (short)5 },
    };

    public static event Action<string> Changing;
    public static event Action<string, bool> Changed;

    public static bool TryGet(string name, out object value)
    {
        return s_values.TryGetValue(name, out value);
    }

    /// <summary>
    /// False for an unknown name; a value that does not convert throws.
    /// </summary>
    public static bool Set(string name, object value)
    {
        object current;
        if (!s_values.TryGetValue(name, out current))
        {
            return false;
        }
        object converted = Convert.ChangeType(value, current.GetType(), System.Globalization.CultureInfo.InvariantCulture);
        Changing?.Invoke(name.ToUpperInvariant());
        s_values[name] = converted;
        Changed?.Invoke(name.ToUpperInvariant(), true);
        return true;
    }
}

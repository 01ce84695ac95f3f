// Stand-in for the host CAD's system variables: each has a value of a fixed type; setting one
// converts the value to that type and raises the changing and changed notifications. CTAB is the
// active document's current layout: setting it switches to another of the document's layouts.
// CLAYER is the active drawing's current layer: setting it makes another of its layers current.
// CELTYPE, CELWEIGHT, CPLOTSTYLE, TEXTSTYLE, DIMSTYLE, CMLEADERSTYLE and CTABLESTYLE are the active
// drawing's current entry of its named tables (HostDrawingTables), which only an existing entry's
// name sets; CELWEIGHT reads as the lineweight's number and is set by its number or its text.
// DWGNAME and DWGPREFIX are the active document's file name and its folder (ending in a separator).
// DBMOD is the working drawing's: a committed edit sets it, saving clears it.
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
        { "CTAB", "Model" },
        { "OSMODE", (short)4133 },
        { "LUNITS", (short)2 },
        { "LUPREC", (short)4 },
        { "AUNITS", (short)0 },
        { "AUPREC", (short)0 },
        { "ANGBASE", 0.0 },
        { "ANGDIR", (short)0 },
        { "BACKGROUNDPLOT", (short)2 },
        { "COLORTHEME", (short)0 },
        { "TRAYICONS", (short)1 },
        { "TRAYNOTIFY", (short)1 },
        { "TRAYTIMEOUT", (short)5 },
        { "DWFOSNAP", (short)1 },
        { "PDFOSNAP", (short)1 },
        { "DGNOSNAP", (short)1 },
        { "PICKBOX", (short)3 },
    };

    /// <summary>
    /// The variables that hold the active drawing's current entry of a table, by its ribbon name.
    /// </summary>
    private static readonly Dictionary<string, string> s_tableEntries = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        { "CELTYPE", "Linetypes" },
        { "CELWEIGHT", "LineWeights" },
        { "CPLOTSTYLE", "PlotStyles" },
        { "TEXTSTYLE", "TextStyles" },
        { "DIMSTYLE", "DimensionStyles" },
        { "CMLEADERSTYLE", "MLeaderStyles" },
        { "CTABLESTYLE", "TableStyles" },
    };

    public static event Action<string> Changing;
    public static event Action<string, bool> Changed;

    /// <summary>
    /// The names in capitals, in alphabetical order.
    /// </summary>
    public static string[] Names
    {
        get
        {
            List<string> names = new List<string>();
            foreach (string name in s_values.Keys)
            {
                names.Add(name.ToUpperInvariant());
            }
            names.Sort(StringComparer.Ordinal);
            return names.ToArray();
        }
    }

    /// <summary>
    /// CTAB is the active document's current layout; DWGNAME and DWGPREFIX are its file's; DBMOD is
    /// the working database's.
    /// </summary>
    public static bool TryGet(string name, out object value)
    {
        HostDocument active = HostDocumentManager.Instance.Active;
        if (string.Equals(name, "DBMOD", StringComparison.OrdinalIgnoreCase) && EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase != null)
        {
            value = EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase.Dbmod;
            return true;
        }
        if (string.Equals(name, "CTAB", StringComparison.OrdinalIgnoreCase) && active != null)
        {
            value = active.CurrentLayout;
            return true;
        }
        if (string.Equals(name, "CLAYER", StringComparison.OrdinalIgnoreCase) && active != null)
        {
            value = ((EvnoTec.ZaldeLix.DatabaseServices.LayerTableRecord)EvnoTec.ZaldeLix.DatabaseServices.Database.ObjectFromId(active.Database.Clayer)).Name;
            return true;
        }
        string table;
        if (active != null && s_tableEntries.TryGetValue(name, out table))
        {
            value = TableEntry(active.Database, table, HostDrawingTables.Of(active.Database).Current[table], table == "LineWeights");
            return true;
        }
        if (string.Equals(name, "DWGNAME", StringComparison.OrdinalIgnoreCase) && active != null)
        {
            value = System.IO.Path.GetFileName(active.FileName);
            return true;
        }
        if (string.Equals(name, "DWGPREFIX", StringComparison.OrdinalIgnoreCase) && active != null)
        {
            value = System.IO.Path.GetDirectoryName(active.FileName) + System.IO.Path.DirectorySeparatorChar;
            return true;
        }
        return s_values.TryGetValue(name, out value);
    }

    /// <summary>
    /// The table's entry that the value names (a lineweight also by its number), as the table
    /// names it, or with asWeight its lineweight's number; null when the table has no such entry.
    /// </summary>
    private static object TableEntry(EvnoTec.ZaldeLix.DatabaseServices.Database database, string table, object value, bool asWeight)
    {
        string current;
        string[] names = Module1.zcdbGetNamedEntries(database, table, out current);
        Array weights = Enum.GetValues(typeof(EvnoTec.ZaldeLix.DatabaseServices.LineWeight));
        string text = table == "LineWeights" && !(value is string) ? new EvnoTec.ZaldeLix.DatabaseServices.LineWeightConverter().ConvertToString(Enum.ToObject(typeof(EvnoTec.ZaldeLix.DatabaseServices.LineWeight), Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture))) : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        int index = Array.FindIndex(names, n => string.Equals(n, text, StringComparison.OrdinalIgnoreCase));
        if (index < 0)
        {
            return null;
        }
        return asWeight ? (object)Convert.ToInt16(weights.GetValue(index), System.Globalization.CultureInfo.InvariantCulture) : names[index];
    }

    /// <summary>
    /// False for an unknown name; a value that does not convert throws.
    /// </summary>
    public static bool Set(string name, object value)
    {
        object current;
        if (string.Equals(name, "CTAB", StringComparison.OrdinalIgnoreCase))
        {
            HostDocument active = HostDocumentManager.Instance.Active;
            if (active == null || !active.Layouts.Exists(l => string.Equals(l, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }
            Changing?.Invoke("CTAB");
            active.SwitchLayout(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            Changed?.Invoke("CTAB", true);
            return true;
        }
        if (string.Equals(name, "CLAYER", StringComparison.OrdinalIgnoreCase) && HostDocumentManager.Instance.Active != null)
        {
            EvnoTec.ZaldeLix.DatabaseServices.Database database = HostDocumentManager.Instance.Active.Database;
            EvnoTec.ZaldeLix.DatabaseServices.LayerTableRecord layer = database.FindLayer(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            if (layer == null)
            {
                return false;
            }
            Changing?.Invoke("CLAYER");
            database.Clayer = layer.ObjectId;
            Changed?.Invoke("CLAYER", true);
            return true;
        }
        string table;
        if (s_tableEntries.TryGetValue(name, out table) && HostDocumentManager.Instance.Active != null)
        {
            EvnoTec.ZaldeLix.DatabaseServices.Database database = HostDocumentManager.Instance.Active.Database;
            string entry = (string)TableEntry(database, table, value, false);
            if (entry == null)
            {
                return false;
            }
            Changing?.Invoke(name.ToUpperInvariant());
            HostDrawingTables.Of(database).Current[table] = entry;
            Changed?.Invoke(name.ToUpperInvariant(), true);
            return true;
        }
        if (!s_values.TryGetValue(name, out current))
        {
            return false;
        }
        object converted = Convert.ChangeType(value, current.GetType(), System.Globalization.CultureInfo.InvariantCulture);
        Changing?.Invoke(name.ToUpperInvariant());
        if (string.Equals(name, "DBMOD", StringComparison.OrdinalIgnoreCase) && EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase != null)
        {
            EvnoTec.ZaldeLix.DatabaseServices.HostApplicationServices.WorkingDatabase.Dbmod = (short)converted;
        }
        else
        {
            s_values[name] = converted;
        }
        Changed?.Invoke(name.ToUpperInvariant(), true);
        return true;
    }
}

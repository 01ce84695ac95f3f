// Stand-in for the host CAD's modal dialogs (colour, linetype, lineweight, plot style,
// transparency, file navigation), run on the host's command line as its prompts are: the dialog
// prints what it offers, from what the layer passed and from the active drawing, then reads the
// choice from the next typed line, asking again after an invalid one. An empty line or ^C cancels.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;

internal static class HostDialogs
{
    private static readonly Dictionary<string, string> s_folders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The typed answer, trimmed; null when the user cancelled.
    /// </summary>
    private static string Ask(string prompt)
    {
        HostCommandLine.Write(prompt);
        string line = HostCommandLine.ReadLine == null ? null : HostCommandLine.ReadLine();
        line = line == null ? "" : line.Trim();
        if (line.Length == 0 || line == "^C")
        {
            HostCommandLine.Write("*Cancel*\n");
            return null;
        }
        return line;
    }

    private static void Print(string text)
    {
        HostCommandLine.Write(text + "\n");
    }

    /// <summary>
    /// Tabs: 1 index colour, 2 true colour, 4 colour books. The answer is BYLAYER or BYBLOCK (when
    /// allowed), an index 1-255, "red,green,blue", or "book$colour".
    /// </summary>
    public static bool Color(ref Color color, bool allowMetaColor, int tabs)
    {
        Print("Select Color");
        List<string> offered = new List<string>();
        if ((tabs & 1) != 0)
        {
            offered.Add("Index Color: 1-255 (1 red, 2 yellow, 3 green, 4 cyan, 5 blue, 6 magenta, 7 white)" + (allowMetaColor ? ", ByLayer, ByBlock" : ""));
        }
        if ((tabs & 2) != 0)
        {
            offered.Add("True Color: red,green,blue (0-255 each)");
        }
        if ((tabs & 4) != 0)
        {
            offered.Add("Color Books: book$color (no color books are installed)");
        }
        offered.ForEach(t => Print("  " + t));
        Color current = color ?? (allowMetaColor ? EvnoTec.ZaldeLix.Colors.Color.FromColorIndex(ColorMethod.ByLayer, 256) : EvnoTec.ZaldeLix.Colors.Color.FromColorIndex(ColorMethod.ByAci, 7));
        while (true)
        {
            string answer = Ask("Color <" + current.ColorNameForDisplay + ">: ");
            if (answer == null)
            {
                return false;
            }
            Color chosen = ParseColor(answer, allowMetaColor, tabs);
            if (chosen != null)
            {
                color = chosen;
                return true;
            }
            Print("Invalid color.");
        }
    }

    private static Color ParseColor(string answer, bool allowMetaColor, int tabs)
    {
        string upper = answer.ToUpperInvariant();
        if ((tabs & 1) != 0 && allowMetaColor && upper == "BYLAYER")
        {
            return EvnoTec.ZaldeLix.Colors.Color.FromColorIndex(ColorMethod.ByLayer, 256);
        }
        if ((tabs & 1) != 0 && allowMetaColor && upper == "BYBLOCK")
        {
            return EvnoTec.ZaldeLix.Colors.Color.FromColorIndex(ColorMethod.ByBlock, 0);
        }
        short index;
        if ((tabs & 1) != 0 && short.TryParse(answer, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) && index >= 1 && index <= 255)
        {
            return EvnoTec.ZaldeLix.Colors.Color.FromColorIndex(ColorMethod.ByAci, index);
        }
        string[] parts = answer.Split(',');
        byte red, green, blue;
        if ((tabs & 2) != 0 && parts.Length == 3 && byte.TryParse(parts[0].Trim(), out red) && byte.TryParse(parts[1].Trim(), out green) && byte.TryParse(parts[2].Trim(), out blue))
        {
            return EvnoTec.ZaldeLix.Colors.Color.FromRgb(red, green, blue);
        }
        return null;
    }

    /// <summary>
    /// The active drawing's linetypes, by number or name; ByBlock and ByLayer only when included.
    /// </summary>
    public static bool Linetype(ref ObjectId linetype, bool includeByBlockByLayer)
    {
        List<HostLinetype> linetypes = HostDrawingTables.Of(HostDocumentManager.Instance.Active.Database).Linetypes;
        if (!includeByBlockByLayer)
        {
            linetypes = linetypes.FindAll(l => l.Name != "ByBlock" && l.Name != "ByLayer");
        }
        Print("Select Linetype");
        ObjectId current = linetype;
        for (int i = 0; i < linetypes.Count; i++)
        {
            Print("  " + (i + 1) + ". " + linetypes[i].Name + (linetypes[i].Description.Length > 0 ? "  " + linetypes[i].Description : "") + (linetypes[i].Id == current ? "  (current)" : ""));
        }
        int choice = Choose("Linetype: ", linetypes.Select(l => l.Name).ToList());
        if (choice < 0)
        {
            return false;
        }
        linetype = linetypes[choice].Id;
        return true;
    }

    /// <summary>
    /// The line weights, by number, by name (ByLayer, ByBlock, Default) or in millimetres.
    /// </summary>
    public static bool LineWeight(ref int lineWeight, bool includeByBlockByLayer)
    {
        List<int> weights = new List<int>();
        if (includeByBlockByLayer)
        {
            weights.Add((int)EvnoTec.ZaldeLix.DatabaseServices.LineWeight.ByLayer);
            weights.Add((int)EvnoTec.ZaldeLix.DatabaseServices.LineWeight.ByBlock);
        }
        weights.Add((int)EvnoTec.ZaldeLix.DatabaseServices.LineWeight.ByLineWeightDefault);
        foreach (EvnoTec.ZaldeLix.DatabaseServices.LineWeight weight in Enum.GetValues(typeof(EvnoTec.ZaldeLix.DatabaseServices.LineWeight)))
        {
            if ((int)weight >= 0)
            {
                weights.Add((int)weight);
            }
        }
        Print("Select Lineweight");
        List<string> names = weights.Select(LineWeightName).ToList();
        for (int i = 0; i < weights.Count; i++)
        {
            Print("  " + (i + 1) + ". " + names[i] + (weights[i] == lineWeight ? "  (current)" : ""));
        }
        int choice = Choose("Lineweight: ", names);
        if (choice < 0)
        {
            return false;
        }
        lineWeight = weights[choice];
        return true;
    }

    private static string LineWeightName(int weight)
    {
        switch (weight)
        {
            case -1: return "ByLayer";
            case -2: return "ByBlock";
            case -3: return "Default";
        }
        return (weight / 100.0).ToString("0.00", CultureInfo.InvariantCulture) + " mm";
    }

    /// <summary>
    /// The active drawing's named plot styles, by number or name; ByLayer and ByBlock when
    /// included.
    /// </summary>
    public static bool PlotStyle(ref string plotStyle, bool includeByBlockByLayer)
    {
        List<string> styles = new List<string>();
        if (includeByBlockByLayer)
        {
            styles.Add("ByLayer");
            styles.Add("ByBlock");
        }
        styles.AddRange(HostDrawingTables.Of(HostDocumentManager.Instance.Active.Database).PlotStyles);
        Print("Select Plot Style");
        for (int i = 0; i < styles.Count; i++)
        {
            Print("  " + (i + 1) + ". " + styles[i] + (string.Equals(styles[i], plotStyle, StringComparison.OrdinalIgnoreCase) ? "  (current)" : ""));
        }
        int choice = Choose("Plot style: ", styles);
        if (choice < 0)
        {
            return false;
        }
        plotStyle = styles[choice];
        return true;
    }

    /// <summary>
    /// The index of the item named by its number or its name (a line weight also by its
    /// millimetres); -1 when cancelled.
    /// </summary>
    private static int Choose(string prompt, List<string> names)
    {
        while (true)
        {
            string answer = Ask(prompt);
            if (answer == null)
            {
                return -1;
            }
            int number;
            if (int.TryParse(answer, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= 1 && number <= names.Count)
            {
                return number - 1;
            }
            string name = answer;
            double millimetres;
            if (double.TryParse(answer, NumberStyles.Float, CultureInfo.InvariantCulture, out millimetres))
            {
                name = millimetres.ToString("0.00", CultureInfo.InvariantCulture) + " mm";
            }
            int index = names.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
            {
                return index;
            }
            Print("No such item.");
        }
    }

    public static bool Transparency(ref uint percent)
    {
        Print("Layer Transparency");
        while (true)
        {
            string answer = Ask("Transparency value (0-90) <" + percent + ">: ");
            if (answer == null)
            {
                return false;
            }
            uint value;
            if (uint.TryParse(answer, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value <= 90)
            {
                percent = value;
                return true;
            }
            Print("Requires an integer between 0 and 90.");
        }
    }

    /// <summary>
    /// Flags: 1 save dialog, 4 any extension, 0x10 the default name is a folder, 0x20 no overwrite
    /// prompt, 0x80 no URLs, 0x200 no FTP sites, 0x800 folders only, 0x1000 several files (names
    /// separated by ';'). Relative names are taken in the folder the dialog of that name used
    /// last (not with 0x100, force the default folder), else in the default name's folder, else
    /// in the current one. An open dialog wants
    /// existing files (or folders) of the listed extensions; a save dialog adds the first
    /// extension to a name without one and asks before replacing a file.
    /// </summary>
    public static bool FileNav(string title, string defaultName, string extension, string dialogName, int flags, out string[] files)
    {
        files = null;
        bool save = (flags & 1) != 0;
        bool foldersOnly = !save && (flags & 0x800) != 0;
        bool multiple = !save && (flags & 0x1000) != 0;
        string[] extensions = extension.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Trim().TrimStart('*', '.')).Where(e => e.Length > 0).ToArray();
        string folder;
        if ((flags & 0x100) != 0 || !s_folders.TryGetValue(dialogName, out folder))
        {
            folder = defaultName.Length > 0 && (flags & 0x10) != 0 ? defaultName : Path.GetDirectoryName(Path.GetFullPath(defaultName.Length > 0 ? defaultName : "x"));
        }
        Print(title.Length > 0 ? title : (save ? "Save Drawing As" : "Select File"));
        Print("  Look in: " + folder);
        Print("  Files of type: " + (foldersOnly ? "folders" : extensions.Length == 0 || (flags & 4) != 0 ? "all files" + (extensions.Length > 0 ? " (" + string.Join(";", extensions.Select(e => "*." + e)) + ")" : "") : string.Join(";", extensions.Select(e => "*." + e))));
        List<string> options = new List<string>();
        if (multiple) options.Add("multiple selection");
        if (foldersOnly) options.Add("folders only");
        if (save && (flags & 0x20) != 0) options.Add("no overwrite prompt");
        if ((flags & 0x80) != 0) options.Add("no URLs");
        if ((flags & 0x200) != 0) options.Add("no FTP sites");
        if (options.Count > 0)
        {
            Print("  Options: " + string.Join(", ", options));
        }
        string prompt = (foldersOnly ? "Folder name" : multiple ? "File names" : "File name") + (defaultName.Length > 0 && (flags & 0x10) == 0 ? " <" + Path.GetFileName(defaultName) + ">" : "") + ": ";
        while (true)
        {
            string answer = Ask(prompt);
            if (answer == null)
            {
                return false;
            }
            string[] names = multiple ? answer.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new[] { answer };
            List<string> chosen = new List<string>();
            string error = null;
            foreach (string typed in names)
            {
                string name = typed.Trim().Trim('"');
                if ((flags & 0x80) != 0 && name.Contains("://"))
                {
                    error = "URLs are not allowed.";
                    break;
                }
                string path = Path.GetFullPath(Path.Combine(folder, name));
                if (save && extensions.Length > 0 && Path.GetExtension(path).Length == 0)
                {
                    path += "." + extensions[0];
                }
                error = Check(path, save, foldersOnly, (flags & 4) != 0, extensions);
                if (error != null)
                {
                    break;
                }
                chosen.Add(path);
            }
            if (error == null && save && File.Exists(chosen[0]) && (flags & 0x20) == 0)
            {
                string replace = Ask(Path.GetFileName(chosen[0]) + " already exists. Replace it? [Yes/No] <No>: ");
                if (replace == null || !replace.StartsWith("Y", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
            }
            if (error != null)
            {
                Print(error);
                continue;
            }
            s_folders[dialogName] = foldersOnly ? Path.GetDirectoryName(chosen[0]) ?? chosen[0] : Path.GetDirectoryName(chosen[0]);
            files = chosen.ToArray();
            return true;
        }
    }

    private static string Check(string path, bool save, bool foldersOnly, bool anyExtension, string[] extensions)
    {
        if (foldersOnly)
        {
            return Directory.Exists(path) ? null : "Can't find the folder \"" + path + "\".";
        }
        if (!anyExtension && extensions.Length > 0 && !extensions.Any(e => string.Equals(Path.GetExtension(path).TrimStart('.'), e, StringComparison.OrdinalIgnoreCase)))
        {
            return "The file must be of type " + string.Join(";", extensions.Select(e => "*." + e)) + ".";
        }
        if (save)
        {
            return Directory.Exists(Path.GetDirectoryName(path)) ? null : "Can't find the folder \"" + Path.GetDirectoryName(path) + "\".";
        }
        return File.Exists(path) ? null : "Can't find the file \"" + path + "\".";
    }
}

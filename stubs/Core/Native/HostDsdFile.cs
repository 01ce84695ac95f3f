// Stand-in for the host CAD's DSD file (publish-job description): a text file of [sections] with
// name=value lines, read into and written from the host's job description. Known sections:
//   [DWF6Version] Ver=            [DWF6MinorVersion] MinorVer=
//   [DWF6Sheet:<title>] DWG=, Layout=, NPS=, NPSSourceDWG=, OriginalSheetPath=, TraceSession=
//       (one section per sheet, in publishing order)
//   [Target] Type= (the SheetType number), DWF= (the file of a multi-sheet job), OUT= (the folder
//       of a single-sheet job's files), PWD=
//   [SheetSet Properties] IsSheetSet=, IsHomogeneous=, SheetSet Name=, ProjectPath=,
//       SelectionSetName=, CategoryName=, LogFilePath=, NoOfCopies=, PlotStampOn=, IncludeLayer=,
//       PromptForDwfName=, PwdProtectPublishedDWF=, PromptForPwd=, InitializeLayouts=
// Flags are TRUE or FALSE. Any other section is a private section of an application, kept with its
// name/value pairs in order. Lines starting with ';' and blank lines are ignored.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using EvnoTec.ZaldeLix.Internal.PlottingServices;

/// <summary>
/// Read passes over the lines once and keeps the current section. A sheet header starts a new
/// entry, added in file order. A private section's pairs go into one list per name, so a repeated
/// header of the same name adds to the same list. Settings of the known sections go through
/// ReadSetting, keyed as "section/name", and names that neither ReadSheet nor ReadSetting knows are
/// dropped silently. Write always puts out the versions, the sheets, Target, SheetSet Properties
/// and then the private sections, so a round trip loses comments, blank lines and unknown names.
/// Known section names match case-sensitively, while the sheet prefix matches in any case.
/// </summary>
internal static class HostDsdFile
{
    private const string SheetPrefix = "DWF6Sheet:";

    /// <summary>
    /// The job description in the file; a line that is neither a section header nor name=value,
    /// or a value that does not fit its setting, throws FormatException.
    /// </summary>
    public static HostDsdData Read(string path)
    {
        HostDsdData data = new HostDsdData();
        string section = null;
        HostDsdEntry sheet = null;
        List<KeyValuePair<string, string>> privateSection = null;
        foreach (string rawLine in File.ReadAllLines(path))
        {
            string line = rawLine.Trim();
            if (line.Length == 0 || line.StartsWith(";"))
            {
                continue;
            }
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                section = line.Substring(1, line.Length - 2);
                sheet = null;
                privateSection = null;
                if (section.StartsWith(SheetPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    sheet = new HostDsdEntry();
                    sheet.Title.Value = section.Substring(SheetPrefix.Length);
                    data.Entries.Add(sheet);
                }
                else if (!IsKnownSection(section))
                {
                    if (!data.PrivateSections.TryGetValue(section, out privateSection))
                    {
                        privateSection = new List<KeyValuePair<string, string>>();
                        data.PrivateSections.Add(section, privateSection);
                    }
                }
                continue;
            }
            int equals = line.IndexOf('=');
            if (equals <= 0 || section == null)
            {
                throw new FormatException(line);
            }
            string name = line.Substring(0, equals).Trim();
            string value = line.Substring(equals + 1).Trim();
            if (sheet != null)
            {
                ReadSheet(sheet, name, value);
            }
            else if (privateSection != null)
            {
                privateSection.Add(new KeyValuePair<string, string>(name, value));
            }
            else
            {
                ReadSetting(data, section, name, value);
            }
        }
        return data;
    }

    public static void Write(HostDsdData data, string path)
    {
        StringBuilder text = new StringBuilder();
        Section(text, "DWF6Version").Append("Ver=").Append(data.MajorVersion).AppendLine();
        Section(text, "DWF6MinorVersion").Append("MinorVer=").Append(data.MinorVersion).AppendLine();
        foreach (HostDsdEntry sheet in data.Entries)
        {
            Section(text, SheetPrefix + sheet.Title.Value);
            Line(text, "DWG", sheet.DwgName.Value);
            Line(text, "Layout", sheet.Layout.Value);
            Line(text, "NPS", sheet.Nps.Value);
            Line(text, "NPSSourceDWG", sheet.NpsSourceDwg.Value);
            Line(text, "OriginalSheetPath", sheet.OriginalSheetPath.Value);
            Line(text, "TraceSession", sheet.TraceSession.Value);
        }
        Section(text, "Target");
        Line(text, "Type", ((int)data.SheetType).ToString(CultureInfo.InvariantCulture));
        Line(text, "DWF", data.DestinationName.Value);
        Line(text, "OUT", data.OutputFolder);
        Line(text, "PWD", data.Password.Value);
        Section(text, "SheetSet Properties");
        Line(text, "IsSheetSet", Flag(data.IsSheetSet));
        Line(text, "IsHomogeneous", Flag(data.IsHomogeneous));
        Line(text, "SheetSet Name", data.SheetSetName.Value);
        Line(text, "ProjectPath", data.ProjectPath.Value);
        Line(text, "SelectionSetName", data.SelectionSetName.Value);
        Line(text, "CategoryName", data.CategoryName.Value);
        Line(text, "LogFilePath", data.LogFilePath.Value);
        Line(text, "NoOfCopies", data.NoOfCopies.ToString(CultureInfo.InvariantCulture));
        Line(text, "PlotStampOn", Flag(data.PlotStampOn));
        Line(text, "IncludeLayer", Flag(data.IncludeLayerInfo));
        Line(text, "PromptForDwfName", Flag(data.PromptForDwfName));
        Line(text, "PwdProtectPublishedDWF", Flag(data.PwdProtectPublishedDwf));
        Line(text, "PromptForPwd", Flag(data.PromptForPassword));
        Line(text, "InitializeLayouts", Flag(data.InitializeLayouts));
        foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> section in data.PrivateSections)
        {
            Section(text, section.Key);
            foreach (KeyValuePair<string, string> pair in section.Value)
            {
                Line(text, pair.Key, pair.Value);
            }
        }
        File.WriteAllText(path, text.ToString());
    }

    private static bool IsKnownSection(string section)
    {
        return section == "DWF6Version" || section == "DWF6MinorVersion" || section == "Target" || section == "SheetSet Properties";
    }

    private static void ReadSheet(HostDsdEntry sheet, string name, string value)
    {
        switch (name)
        {
            case "DWG": sheet.DwgName.Value = value; break;
            case "Layout": sheet.Layout.Value = value; break;
            case "NPS": sheet.Nps.Value = value; break;
            case "NPSSourceDWG": sheet.NpsSourceDwg.Value = value; break;
            case "OriginalSheetPath": sheet.OriginalSheetPath.Value = value; break;
            case "TraceSession": sheet.TraceSession.Value = value; break;
        }
    }

    private static void ReadSetting(HostDsdData data, string section, string name, string value)
    {
        switch (section + "/" + name)
        {
            case "DWF6Version/Ver": data.MajorVersion = uint.Parse(value, CultureInfo.InvariantCulture); break;
            case "DWF6MinorVersion/MinorVer": data.MinorVersion = uint.Parse(value, CultureInfo.InvariantCulture); break;
            case "Target/Type":
                int type = int.Parse(value, CultureInfo.InvariantCulture);
                if (!Enum.IsDefined(typeof(ZcPlDSDEntry.SheetType), type))
                {
                    throw new FormatException(value);
                }
                data.SheetType = (ZcPlDSDEntry.SheetType)type;
                break;
            case "Target/DWF": data.DestinationName.Value = value; break;
            case "Target/OUT": data.OutputFolder = value; break;
            case "Target/PWD": data.Password.Value = value; break;
            case "SheetSet Properties/IsSheetSet": data.IsSheetSet = ParseFlag(value); break;
            case "SheetSet Properties/IsHomogeneous": data.IsHomogeneous = ParseFlag(value); break;
            case "SheetSet Properties/SheetSet Name": data.SheetSetName.Value = value; break;
            case "SheetSet Properties/ProjectPath": data.ProjectPath.Value = value; break;
            case "SheetSet Properties/SelectionSetName": data.SelectionSetName.Value = value; break;
            case "SheetSet Properties/CategoryName": data.CategoryName.Value = value; break;
            case "SheetSet Properties/LogFilePath": data.LogFilePath.Value = value; break;
            case "SheetSet Properties/NoOfCopies": data.NoOfCopies = uint.Parse(value, CultureInfo.InvariantCulture); break;
            case "SheetSet Properties/PlotStampOn": data.PlotStampOn = ParseFlag(value); break;
            case "SheetSet Properties/IncludeLayer": data.IncludeLayerInfo = ParseFlag(value); break;
            case "SheetSet Properties/PromptForDwfName": data.PromptForDwfName = ParseFlag(value); break;
            case "SheetSet Properties/PwdProtectPublishedDWF": data.PwdProtectPublishedDwf = ParseFlag(value); break;
            case "SheetSet Properties/PromptForPwd": data.PromptForPassword = ParseFlag(value); break;
            case "SheetSet Properties/InitializeLayouts": data.InitializeLayouts = ParseFlag(value); break;
        }
    }

    private static bool ParseFlag(string value)
    {
        if (string.Equals(value, "TRUE", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        if (string.Equals(value, "FALSE", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        throw new FormatException(value);
    }

    private static string Flag(bool value)
    {
        return value ? "TRUE" : "FALSE";
    }

    private static StringBuilder Section(StringBuilder text, string name)
    {
        return text.Append('[').Append(name).Append(']').AppendLine();
    }

    private static void Line(StringBuilder text, string name, string value)
    {
        text.Append(name).Append('=').Append(value).AppendLine();
    }
}

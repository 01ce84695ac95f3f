// Stand-ins for the host CAD's functions that the publishing services call through NativeMethods:
// the private sections an application keeps in a publish-job description.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.Internal.PlottingServices;

internal static unsafe partial class NativeMethods
{
    /// <summary>
    /// Replaces the named private section of the job description by the given name/value pairs.
    /// </summary>
    internal static void WritePrivateSection(ZcPlDSDData* p, string sectionName, string[] names, string[] values)
    {
        List<KeyValuePair<string, string>> section = new List<KeyValuePair<string, string>>();
        for (int i = 0; i < names.Length; i++)
        {
            section.Add(new KeyValuePair<string, string>(names[i], values[i]));
        }
        p->Host.PrivateSections[sectionName] = section;
    }

    /// <summary>
    /// The name/value pairs of the named private section, in the order written; none when the
    /// section was never written.
    /// </summary>
    internal static void ReadPrivateSection(ZcPlDSDData* p, string sectionName, out string[] names, out string[] values)
    {
        List<KeyValuePair<string, string>> section;
        if (!p->Host.PrivateSections.TryGetValue(sectionName, out section))
        {
            section = new List<KeyValuePair<string, string>>();
        }
        names = new string[section.Count];
        values = new string[section.Count];
        for (int i = 0; i < section.Count; i++)
        {
            names[i] = section[i].Key;
            values[i] = section[i].Value;
        }
    }
}

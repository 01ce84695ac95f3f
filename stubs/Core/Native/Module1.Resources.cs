// Stand-ins for the host's loading of native resource libraries (such as the ribbon's picture DLL).
// Here a resource library is a .resx file: its string entries are the library's strings, its
// picture entries (bitmaps, icons) its pictures.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;

internal unsafe partial class Module1
{
    internal static IntPtr zcLoadResourceLibrary(string path)
    {
        Dictionary<string, object> entries = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        try
        {
            using (ResXResourceReader reader = new ResXResourceReader(path))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    entries[(string)entry.Key] = entry.Value;
                }
            }
        }
        catch (Exception)
        {
            return IntPtr.Zero;
        }
        return (IntPtr)NativeHeap.Alloc(entries, 8);
    }

    private static Dictionary<string, object> ResourceEntries(IntPtr library)
    {
        return (Dictionary<string, object>)NativeHeap.State(*(IntPtr*)library.ToPointer());
    }

    internal static string zcLoadResourceString(IntPtr library, string id)
    {
        object value;
        return ResourceEntries(library).TryGetValue(id, out value) ? value as string : null;
    }

    /// <summary>
    /// The picture of the ID as its file's bytes (PNG, or ICO for an icon); null when the library
    /// has none.
    /// </summary>
    internal static byte[] zcLoadResourceData(IntPtr library, string id)
    {
        object value;
        if (!ResourceEntries(library).TryGetValue(id, out value) || !(value is Icon || value is Image))
            return null;
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            if (value is Icon)
                ((Icon)value).Save(stream);
            else
                ((Image)value).Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return stream.ToArray();
        }
    }

    internal static void zcFreeResourceLibrary(IntPtr library)
    {
        NativeHeap.Free(library.ToPointer());
    }
}

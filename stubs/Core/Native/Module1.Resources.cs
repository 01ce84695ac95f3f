// Stand-ins for the host's loading of native resource libraries (the ribbon's string and icon
// DLLs). Here a resource library is a .resx file: its string entries are the library's strings
// (ID_RB...), its picture entries (bitmaps, icons) its pictures.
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

    internal static object zcLoadResourceImage(IntPtr library, string id, Size size)
    {
        object value;
        if (!ResourceEntries(library).TryGetValue(id, out value))
            return null;
        Icon icon = value as Icon;
        if (icon != null)
            return new Icon(icon, size).ToBitmap();
        Image image = value as Image;
        return image == null ? null : new Bitmap(image, size.IsEmpty ? image.Size : size);
    }

    internal static void zcFreeResourceLibrary(IntPtr library)
    {
        NativeHeap.Free(library.ToPointer());
    }
}

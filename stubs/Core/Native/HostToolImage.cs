// Stand-in for the tool-catalog engine's images and image lists: an image names its file and, once
// loaded (from the file or from a bitmap handle), holds the picture; a picture set from a bitmap or
// converted no longer is its file's and has no file until a save writes it. An image list holds
// entries of a light image and an optional dark-theme one.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

internal sealed unsafe class HostToolImage
{
    private static readonly Dictionary<ZcTc.ImageType, Tuple<ImageFormat, string>> s_formats = new Dictionary<ZcTc.ImageType, Tuple<ImageFormat, string>>
    {
        { ZcTc.ImageType.kImageTypeBitmap, Tuple.Create(ImageFormat.Bmp, ".bmp") },
        { ZcTc.ImageType.kImageTypeMetaFile, Tuple.Create(ImageFormat.Wmf, ".wmf") },
        { ZcTc.ImageType.kImageTypeIcon, Tuple.Create(ImageFormat.Icon, ".ico") },
        { ZcTc.ImageType.kImageTypeEnhancedMetaFile, Tuple.Create(ImageFormat.Emf, ".emf") },
        { ZcTc.ImageType.kImageTypeJpeg, Tuple.Create(ImageFormat.Jpeg, ".jpg") },
        { ZcTc.ImageType.kImageTypePng, Tuple.Create(ImageFormat.Png, ".png") },
        { ZcTc.ImageType.kImageTypeGif, Tuple.Create(ImageFormat.Gif, ".gif") },
        { ZcTc.ImageType.kImageTypeTiff, Tuple.Create(ImageFormat.Tiff, ".tif") },
    };

    public ZcTc.ImageType Type = ZcTc.ImageType.kImageTypeUninitialized;
    public ZcTc.ImageType SaveType = ZcTc.ImageType.kImageTypeUninitialized;
    public string File;
    public Bitmap Bitmap;
    private ZcTcImage* m_native;

    public ZcTcImage* Native
    {
        get
        {
            if (m_native == null)
            {
                m_native = (ZcTcImage*)NativeHeap.Alloc(this, 8);
            }
            return m_native;
        }
    }

    public static HostToolImage From(ZcTcImage* p)
    {
        return p == null ? null : (HostToolImage)NativeHeap.State(*(IntPtr*)p);
    }

    /// <summary>
    /// An image not loaded yet, of the type its file's extension names; null for no file.
    /// </summary>
    public static HostToolImage FromFile(string file)
    {
        if (file == null)
        {
            return null;
        }
        HostToolImage image = new HostToolImage();
        image.File = file;
        string extension = Path.GetExtension(file).ToLowerInvariant();
        extension = extension == ".jpeg" ? ".jpg" : extension == ".tiff" ? ".tif" : extension;
        image.Type = s_formats.Where(f => f.Value.Item2 == extension).Select(f => f.Key).DefaultIfEmpty(ZcTc.ImageType.kImageTypeUninitialized).First();
        return image;
    }

    public HostToolImage Copy()
    {
        HostToolImage copy = new HostToolImage();
        copy.Type = Type;
        copy.SaveType = SaveType;
        copy.File = File;
        copy.Bitmap = Bitmap == null ? null : new Bitmap(Bitmap);
        return copy;
    }

    /// <summary>
    /// The extension of the format the image is saved in: its save type, else its type, else PNG.
    /// </summary>
    public string Extension
    {
        get { return Format.Item2; }
    }

    private Tuple<ImageFormat, string> Format
    {
        get
        {
            Tuple<ImageFormat, string> format;
            return s_formats.TryGetValue(SaveType, out format) || s_formats.TryGetValue(Type, out format) ? format : s_formats[ZcTc.ImageType.kImageTypePng];
        }
    }

    public bool Load()
    {
        if (File == null || !System.IO.File.Exists(File))
        {
            return false;
        }
        try
        {
            using (System.Drawing.Image picture = System.Drawing.Image.FromFile(File))
            {
                Bitmap = new Bitmap(picture);
            }
        }
        catch (Exception e) when (e is OutOfMemoryException || e is ArgumentException || e is IOException)
        {
            return false;
        }
        return true;
    }

    public bool LoadBitmap(IntPtr hbitmap)
    {
        try
        {
            Bitmap = System.Drawing.Image.FromHbitmap(hbitmap);
        }
        catch (Exception e) when (e is ArgumentException || e is System.Runtime.InteropServices.ExternalException)
        {
            return false;
        }
        Type = ZcTc.ImageType.kImageTypeBitmap;
        File = null;
        return true;
    }

    /// <summary>
    /// Encodes the loaded picture in the other format and reads it back, so it keeps what that format
    /// keeps; transparent makes the background colour (the bottom-left pixel's) transparent.
    /// </summary>
    public bool ConvertTo(ZcTc.ImageType type, bool transparent)
    {
        Tuple<ImageFormat, string> format;
        if (Bitmap == null || !s_formats.TryGetValue(type, out format))
        {
            return false;
        }
        try
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Bitmap.Save(stream, format.Item1);
                stream.Position = 0;
                using (System.Drawing.Image picture = System.Drawing.Image.FromStream(stream))
                {
                    Bitmap = new Bitmap(picture);
                }
            }
        }
        catch (Exception e) when (e is ArgumentException || e is System.Runtime.InteropServices.ExternalException)
        {
            return false;
        }
        if (transparent)
        {
            Bitmap.MakeTransparent();
        }
        Type = type;
        File = null;
        return true;
    }

    /// <summary>
    /// Draws the picture (loading it from its file first if needed) with its bottom-left corner at
    /// (left, bottom) of the device context.
    /// </summary>
    public bool Draw(HDC__* hdc, int left, int bottom, int width, int height, uint option, bool transparent)
    {
        if (Bitmap == null && !Load())
        {
            return false;
        }
        Rectangle bounds = new Rectangle(left, bottom - height, width, height);
        using (Graphics graphics = Graphics.FromHdc((IntPtr)hdc))
        using (ImageAttributes attributes = new ImageAttributes())
        {
            if (transparent)
            {
                Color key = Bitmap.GetPixel(0, Bitmap.Height - 1);
                attributes.SetColorKey(key, key);
            }
            if ((option & 8) != 0)
            {
                using (Brush shadow = new SolidBrush(Color.FromArgb(96, Color.Black)))
                {
                    graphics.FillRectangle(shadow, new Rectangle(bounds.X + 2, bounds.Y + 2, width, height));
                }
            }
            graphics.DrawImage(Bitmap, bounds, 0, 0, Bitmap.Width, Bitmap.Height, GraphicsUnit.Pixel, attributes);
            if ((option & 2) != 0)
            {
                using (Brush selection = new SolidBrush(Color.FromArgb(96, SystemColors.Highlight)))
                {
                    graphics.FillRectangle(selection, bounds);
                }
            }
            if ((option & 4) != 0)
            {
                using (Pen halo = new Pen(SystemColors.Highlight, 2))
                {
                    graphics.DrawRectangle(halo, bounds);
                }
            }
        }
        return true;
    }

    public void SaveTo(string file)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        Bitmap.Save(file, Format.Item1);
        File = file;
    }

    public void DeleteFile()
    {
        if (File != null && System.IO.File.Exists(File))
        {
            System.IO.File.Delete(File);
        }
    }
}

/// <summary>
/// An item's images: each entry is its light image and its dark-theme image (null when it has none).
/// </summary>
internal sealed unsafe class HostToolImageList
{
    public readonly List<HostToolImage[]> Entries = new List<HostToolImage[]>();
    public int Options;
    private ZcTcImageList* m_native;

    public ZcTcImageList* Native
    {
        get
        {
            if (m_native == null)
            {
                m_native = (ZcTcImageList*)NativeHeap.Alloc(this, 8);
            }
            return m_native;
        }
    }

    public static HostToolImageList From(ZcTcImageList* p)
    {
        return p == null ? null : (HostToolImageList)NativeHeap.State(*(IntPtr*)p);
    }

    public bool Valid(int index)
    {
        return index >= 0 && index < Entries.Count;
    }

    /// <summary>
    /// The entry's image for the theme; an entry with no dark image gives its light one.
    /// </summary>
    public HostToolImage Get(int index, bool dark)
    {
        return dark && Entries[index][1] != null ? Entries[index][1] : Entries[index][0] ?? Entries[index][1];
    }

    /// <summary>
    /// A copy of the image becomes a new entry's light or dark image.
    /// </summary>
    public int Add(HostToolImage image, bool dark)
    {
        HostToolImage[] entry = new HostToolImage[2];
        entry[dark ? 1 : 0] = image.Copy();
        Entries.Add(entry);
        return Entries.Count - 1;
    }

    public void Set(int index, HostToolImage image, bool dark)
    {
        Entries[index][dark ? 1 : 0] = image.Copy();
    }

    /// <summary>
    /// Replaces the theme's image of the entry whose picture has the image's size, else adds it;
    /// gives the entry's index.
    /// </summary>
    public int Update(HostToolImage image, bool dark)
    {
        for (int i = 0; image.Bitmap != null && i < Entries.Count; i++)
        {
            HostToolImage current = Get(i, dark);
            if (current != null && current.Bitmap != null && current.Bitmap.Size == image.Bitmap.Size)
            {
                Set(i, image, dark);
                return i;
            }
        }
        return Add(image, dark);
    }
}

// Stand-in for the host's Colors library: a true color.
namespace EvnoTec.ZaldeLix.Colors
{
    public sealed class Color
    {
        private Color(byte red, byte green, byte blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
            ColorMethod = ColorMethod.ByColor;
        }

        public static Color FromRgb(byte red, byte green, byte blue)
        {
            return new Color(red, green, blue);
        }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }

        public override string ToString()
        {
            return Red + "," + Green + "," + Blue;
        }

        private Color(ColorMethod method, short index, byte red, byte green, byte blue)
            : this(red, green, blue)
        {
            ColorMethod = method;
            ColorIndex = index;
        }

        /// <summary>
        /// ByLayer (index 256), ByBlock (index 0), or ByAci with an index from 1 to 255 of the CAD's
        /// color palette; Red, Green and Blue are the palette's.
        /// </summary>
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            switch (colorMethod)
            {
                case ColorMethod.ByLayer:
                    return new Color(ColorMethod.ByLayer, 256, 255, 255, 255);
                case ColorMethod.ByBlock:
                    return new Color(ColorMethod.ByBlock, 0, 255, 255, 255);
                case ColorMethod.ByAci:
                    if (colorIndex < 1 || colorIndex > 255)
                    {
                        throw new System.ArgumentOutOfRangeException("colorIndex");
                    }
                    byte[] rgb = AciToRgb(colorIndex);
                    return new Color(ColorMethod.ByAci, colorIndex, rgb[0], rgb[1], rgb[2]);
                default:
                    throw new System.ArgumentException("colorMethod");
            }
        }

        public ColorMethod ColorMethod { get; }

        /// <summary>
        /// The palette index; for a true color, the index of the nearest palette color is not
        /// looked for and this is 0 unless the color came from an index.
        /// </summary>
        public short ColorIndex { get; }

        public bool IsByLayer
        {
            get { return ColorMethod == ColorMethod.ByLayer; }
        }

        public bool IsByBlock
        {
            get { return ColorMethod == ColorMethod.ByBlock; }
        }

        public bool IsByAci
        {
            get { return ColorMethod == ColorMethod.ByAci; }
        }

        /// <summary>
        /// The palette: 1-7 red, yellow, green, cyan, blue, magenta, white; 8 and 9 greys; 10-249 in
        /// groups of ten around the hue circle (15 degrees apart), each group at five brightnesses,
        /// full and half saturated; 250-255 greys from dark to white.
        /// </summary>
        private static byte[] AciToRgb(short index)
        {
            switch (index)
            {
                case 1: return new byte[] { 255, 0, 0 };
                case 2: return new byte[] { 255, 255, 0 };
                case 3: return new byte[] { 0, 255, 0 };
                case 4: return new byte[] { 0, 255, 255 };
                case 5: return new byte[] { 0, 0, 255 };
                case 6: return new byte[] { 255, 0, 255 };
                case 7: return new byte[] { 255, 255, 255 };
                case 8: return new byte[] { 128, 128, 128 };
                case 9: return new byte[] { 192, 192, 192 };
            }
            if (index >= 250)
            {
                byte grey = (byte)(51 + (index - 250) * 204 / 5);
                return new byte[] { grey, grey, grey };
            }
            double hue = (index / 10 - 1) * 15.0;
            double[] values = { 1.0, 0.8, 0.6, 0.5, 0.3 };
            double value = values[(index % 10) / 2];
            double saturation = index % 2 == 0 ? 1.0 : 0.5;
            double chroma = value * saturation;
            double x = chroma * (1.0 - System.Math.Abs((hue / 60.0) % 2.0 - 1.0));
            double r = 0.0, g = 0.0, b = 0.0;
            switch ((int)(hue / 60.0))
            {
                case 0: r = chroma; g = x; break;
                case 1: r = x; g = chroma; break;
                case 2: g = chroma; b = x; break;
                case 3: g = x; b = chroma; break;
                case 4: r = x; b = chroma; break;
                default: r = chroma; b = x; break;
            }
            double m = value - chroma;
            return new byte[] { (byte)((r + m) * 255.0), (byte)((g + m) * 255.0), (byte)((b + m) * 255.0) };
        }
    }
}

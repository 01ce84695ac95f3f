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

        private ColorMethod m_method = ColorMethod.ByColor;
        private short m_index = -1;

        private Color(ColorMethod method, short index, byte red, byte green, byte blue)
            : this(red, green, blue)
        {
            m_method = method;
            m_index = index;
        }

        /// <summary>
        /// ByLayer and ByBlock (index 256 and 0), a colour of the colour index (1 to 255),
        /// or Foreground (7). The red, green and blue of an index colour are those of the index
        /// palette.
        /// </summary>
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            switch (colorMethod)
            {
                case ColorMethod.ByLayer:
                    return new Color(ColorMethod.ByLayer, 256, 255, 255, 255);
                case ColorMethod.ByBlock:
                    return new Color(ColorMethod.ByBlock, 0, 255, 255, 255);
                case ColorMethod.Foreground:
                    return new Color(ColorMethod.Foreground, 7, 255, 255, 255);
                case ColorMethod.ByAci:
                    if (colorIndex < 1 || colorIndex > 255)
                    {
                        throw new System.ArgumentOutOfRangeException("colorIndex");
                    }
                    byte[] rgb = AciToRgb(colorIndex);
                    return new Color(ColorMethod.ByAci, colorIndex, rgb[0], rgb[1], rgb[2]);
            }
            throw new System.ArgumentException("colorMethod");
        }

        public ColorMethod ColorMethod
        {
            get { return m_method; }
        }

        /// <summary>
        /// The index of an index colour (256 for ByLayer, 0 for ByBlock); -1 for a true colour.
        /// </summary>
        public short ColorIndex
        {
            get { return m_index; }
        }

        public bool IsByLayer
        {
            get { return m_method == ColorMethod.ByLayer; }
        }

        public bool IsByBlock
        {
            get { return m_method == ColorMethod.ByBlock; }
        }

        public bool IsByAci
        {
            get { return m_method == ColorMethod.ByAci; }
        }

        public bool IsByColor
        {
            get { return m_method == ColorMethod.ByColor; }
        }

        /// <summary>
        /// BYLAYER, BYBLOCK, the name of index colours 1 to 7, the number of the other index
        /// colours, and red,green,blue for a true colour.
        /// </summary>
        public string ColorNameForDisplay
        {
            get
            {
                switch (m_method)
                {
                    case ColorMethod.ByLayer: return "BYLAYER";
                    case ColorMethod.ByBlock: return "BYBLOCK";
                    case ColorMethod.ByAci:
                    case ColorMethod.Foreground:
                        string[] names = { "red", "yellow", "green", "cyan", "blue", "magenta", "white" };
                        return m_index <= 7 ? names[m_index - 1] : m_index.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                return ToString();
            }
        }

        /// <summary>
        /// The index palette: 1 to 9 are fixed; 10 to 249 go round the hue circle in 24 steps of
        /// 15 degrees, each with five values (255, 204, 153, 127, 76) at full and at half
        /// saturation; 250 to 255 are greys.
        /// </summary>
        private static byte[] AciToRgb(short index)
        {
            byte[][] fixedColors =
            {
                new byte[] { 255, 0, 0 }, new byte[] { 255, 255, 0 }, new byte[] { 0, 255, 0 },
                new byte[] { 0, 255, 255 }, new byte[] { 0, 0, 255 }, new byte[] { 255, 0, 255 },
                new byte[] { 255, 255, 255 }, new byte[] { 128, 128, 128 }, new byte[] { 192, 192, 192 }
            };
            if (index < 10)
            {
                return fixedColors[index - 1];
            }
            if (index >= 250)
            {
                byte[] greys = { 51, 91, 132, 173, 214, 255 };
                byte grey = greys[index - 250];
                return new byte[] { grey, grey, grey };
            }
            int[] values = { 255, 204, 153, 127, 76 };
            double hue = (index / 10 - 1) * 15.0;
            double value = values[(index % 10) / 2];
            double saturation = index % 2 == 0 ? 1.0 : 0.5;
            double min = value * (1 - saturation);
            double sector = hue / 60.0;
            int i = (int)sector;
            double rising = min + (value - min) * (sector - i);
            double falling = value - (value - min) * (sector - i);
            double[][] channels =
            {
                new[] { value, rising, min }, new[] { falling, value, min }, new[] { min, value, rising },
                new[] { min, falling, value }, new[] { rising, min, value }, new[] { value, min, falling }
            };
            double[] c = channels[i];
            return new byte[] { (byte)System.Math.Floor(c[0]), (byte)System.Math.Floor(c[1]), (byte)System.Math.Floor(c[2]) };
        }
    }
}

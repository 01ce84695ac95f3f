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
    }
}

/*
 * Declares an empty public class that has no members or behavior.
 */
using ZcTc;

namespace EvnoTec.ZaldeLix.Windows.ToolPalette
{
    public class Util
    {
    }
}

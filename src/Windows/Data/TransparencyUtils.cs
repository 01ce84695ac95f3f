using EvnoTec.ZaldeLix.Colors;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    /// <summary>
    /// Reads and sets the transparency of the selected objects, through the host.
    /// </summary>
    public class TransparencyUtils
    {
        /// <summary>
        /// The method of the selection's transparency (0 ByLayer, 1 ByBlock, 2 by alpha, -1 when the
        /// objects differ) and, for 2, its alpha (0..255) in alpha.
        /// </summary>
        public unsafe int GetDisplayTransparencyInfo(ref int alpha)
        {
            return Module1.zcGetSelectionTransparency(ref alpha);
        }

        public unsafe void SetTransparency(Transparency transparency)
        {
            Module1.zcSetSelectionTransparency(transparency);
        }
    }
}

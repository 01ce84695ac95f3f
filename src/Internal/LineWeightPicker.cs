/*
 * Declares a sealed line weight picker deriving from ComboBoxWrapper, adding only a parameterless
 * constructor.
 */
using System.Windows.Forms;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Colors;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    public sealed class LineWeightPicker : ComboBoxWrapper
    {
        public LineWeightPicker()
        {
        }
    }
}

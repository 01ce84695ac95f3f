/*
 * Declares an AutoCompleteToolTipService class with no members or state.
 */
using EvnoTec.ZaldeLix.Windows.Data;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    public class AutoCompleteToolTipService
    {
    }
}

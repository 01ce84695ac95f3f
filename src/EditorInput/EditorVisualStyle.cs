/*
 * Declares an empty sealed class with no fields, methods or behavior.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class EditorVisualStyle
    {
    }
}

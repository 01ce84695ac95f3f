/*
 * Declares an empty static Marshaler class in this namespace, with no members here.
 */
using EvnoTec.ZaldeLix.EditorInput;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public static class Marshaler
    {
    }
}

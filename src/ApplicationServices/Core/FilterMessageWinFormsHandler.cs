/*
 * Unsafe predicate over a native tagMSG pointer that returns a bool marshaled as one byte.
 */
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.ApplicationServices.Core
{
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe delegate bool FilterMessageWinFormsHandler(tagMSG* msg);
}

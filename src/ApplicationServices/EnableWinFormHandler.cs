/*
 * Same bool-to-bool signature as the Core EnableWinFormHandler, with each bool marshaled as one
 * byte.
 */
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool EnableWinFormHandler(object sender, [MarshalAs(UnmanagedType.U1)] bool enable);
}

/*
 * Callback that takes a bool and returns a bool, with each marshaled as one byte for native
 * callers.
 */
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.ApplicationServices.Core
{
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool EnableWinFormHandler(object sender, [MarshalAs(UnmanagedType.U1)] bool enable);
}

/*
 * Parameterless callback that returns a bool marshaled as one byte.
 */
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    [return: MarshalAs(UnmanagedType.U1)]
    public delegate bool MessageLoopCallback();
}

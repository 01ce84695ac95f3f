/*
 * Opaque 16-byte value type that reserves memory for a native C++ class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [StructLayout(LayoutKind.Sequential, Size=16)]
    [NativeCppClass]
    internal struct ZcEdInputPointMonitorResult_Zrx
	{
        /// <summary>
        /// Only 8 bytes are declared here; the Size attribute pads the struct to 16 bytes.
        /// </summary>
        private long storage;
    }
}

/*
 * Opaque 168-byte value type that reserves memory for a native C++ class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    [StructLayout(LayoutKind.Sequential, Size=0xa8)]
    [NativeCppClass]
    internal struct ZcEdInputPoint_Zrx
	{
        /// <summary>
        /// Only 8 bytes are declared here; Size 0xa8 pads the struct to 168 bytes.
        /// </summary>
        private long storage;
    }
}

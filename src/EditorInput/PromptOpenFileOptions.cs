/*
 * Open-file prompt options that map two properties onto inverted bits of the inherited Flags. Bit
 * 0x100 set means SearchPath is false, and bit 0x200 set means TransferRemoteFiles is false.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;
using System.Runtime.InteropServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class PromptOpenFileOptions : PromptFileOptions
    {
        #region signatures
        public PromptOpenFileOptions(string message)
            : base(message)
        {
            // So a new instance starts with SearchPath false and TransferRemoteFiles true.
            Flags |= 0x100;
            Flags &= (int)~0x200;
        }
        #endregion

        #region properties
        /// <summary>
        /// To get/set whether search path
        /// </summary>
        public bool SearchPath
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Inverts Flags, shifts bit 8 down and masks it: with Flags 0x100, ~Flags has bit
                // 8 clear, so the result is false.
                return (byte)(((~Flags >> 8) & 1)) > 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (value)
                    Flags &= ~0x100;
                else
                    Flags |= 0x100;
            }
        }

        /// <summary>
        /// To get/set whether transfer remote files
        /// </summary>
        public bool TransferRemoteFiles
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (byte)(((~Flags >> 9) & 1)) > 0;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (value)
                    Flags &= ~0x200;
                else
                    Flags |= 0x200;
            }
        }
        #endregion
    }
}

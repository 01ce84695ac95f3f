/*
 * Completion callback delegate, plus bit values that classify a command's type.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.EditorInput;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// 命令执行完成时回调函数
    /// </summary>
    public delegate void CommandCallback();
    /// <summary>
    /// LispCmd (0x3) has the same bits as CoreCmd | ARXCmd, and SetvarCmd (0x5) the same as CoreCmd
    /// | ActionMacroCmd, so HasFlag tests on these values overlap.
    /// </summary>
    [Flags]
    public enum CommandTypeFlags
    {
        NoneCmd = 0,
        CoreCmd = 0x1,
        ARXCmd = 0x2,
        LispCmd = 0x3,
        ActionMacroCmd = 0x4,
        SetvarCmd = 0x5
    }
}

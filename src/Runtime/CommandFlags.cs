using System;

namespace EvnoTec.ZaldeLix.Runtime
{
    /// <summary>
    /// How a registered command behaves; passed to the host's command table with the command.
    /// </summary>
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Transparent = 1,
        UsePickSet = 2,
        Redraw = 4,
        NoHistory = 0x800000,
        Session = 0x200000
    }
}

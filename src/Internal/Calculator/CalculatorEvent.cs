using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.Calculator
{
    /// <summary>
    /// Defines the delegate used to notify when a global variable is modified.
    /// </summary>
    public delegate void OnGlobalVariableModifiedHandler(GlobalVariableEventArgs e);

    /// <summary>
    /// Defines the delegate used to notify that a WriteString command has occurred in an Interactive Custom Function.
    /// </summary>
    public delegate void OnWriteStringEventHandler(IOStringEventArgs e);

    /// <summary>
    /// Defines the delegate used to notify that the execution of an Interactive Custom Function, means it is just started, has completed.
    /// </summary>
    public delegate void OnInteractiveFunctionPrologEventHandler(FuncPrologEpilogEventArgs e);

    /// <summary>
    /// Defines the delegate used to notify that the execution of an Interactive Custom Function, means it just finished, has resumed.
    /// </summary>
    public delegate void OnInteractiveFunctionEpilogEventHandler(FuncPrologEpilogEventArgs e);
}

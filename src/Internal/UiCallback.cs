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
    /// UI更新定时器到事件中回调的函数
    /// </summary>
    public delegate void UiCallback();
}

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
    /// 下载状态变化时回调函数
    /// </summary>
    public delegate void AcDownloadCallback();
}

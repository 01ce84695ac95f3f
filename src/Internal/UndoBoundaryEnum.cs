using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// 内部撤销边界
    /// </summary>
    public enum UndoBoundaryEnum
    {
        /// <summary>
        /// ZRX函数
        /// </summary>
        SubCommandBoundary = 4,
        /// <summary>
        /// Lisp顶级函数
        /// </summary>
        SubCommandWall = 0x800,
        /// <summary>
        /// 命令开始
        /// </summary>
        CommandBoundaryStart = 8,
        /// <summary>
        /// 命令结束
        /// </summary>
        CommandBoundaryEnd = 16,
    }
}

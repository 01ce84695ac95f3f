using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// Same members and order as BlockSnapshotSerializeState, so values match by position, yet the
    /// two types don't convert implicitly.
    /// </summary>
    public enum RecentBlockSerializeState
    {
        /// <summary>
        /// 仅存在于内存中
        /// </summary>
        kInMemory,
        /// <summary>
        /// 内存中5分钟内未修改，序列化后存放于临时目录
        /// </summary>
        kSerializable,
        /// <summary>
        /// 正在序列化中
        /// </summary>
        kSerializing,
        /// <summary>
        /// 已序列化
        /// </summary>
        kSerialized,
        /// <summary>
        /// 已从最近内容中删除
        /// </summary>
        kDeleted
    }
}

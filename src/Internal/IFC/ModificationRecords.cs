using System.Runtime.CompilerServices;
using System.Security;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal.IFC
{
    /// <summary>
    /// 有改动
    /// </summary>
    public delegate void ModificationRecordsEventHandler(
        object sender, ModificationRecordCollectionEventArgs e
    );
}

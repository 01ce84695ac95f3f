/*
 * Class tied to ZcApCommandLineItem; its internal constructor takes a native item pointer but
 * stores nothing.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    [WrapperAttribute("ZcApCommandLineItem")]
    public class CommandLineItem
    {
        internal unsafe CommandLineItem(ZcApCommandLineItem* pItem)
        {
        }
    }
}

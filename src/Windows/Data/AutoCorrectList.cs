/*
 * Wrapper tied to ZcApAutoCorrectList; the constructor and DeleteUnmanagedObject have empty
 * bodies, so nothing native is created or released.
 */
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows.Data
{
    [Wrapper("ZcApAutoCorrectList")]
    public sealed class AutoCorrectList : DisposableWrapper
    {
        public AutoCorrectList(string rawSearch, AutoCorrectType searchType)
        {}
        protected sealed override void DeleteUnmanagedObject()
        {
        }
    }
}

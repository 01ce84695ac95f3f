/*
 * Exposes a native ZcDiObservableCollection as a DataItemCollection with Item as default member;
 * the internal constructor hands the pointer unchanged to the base.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using System.Reflection;
using EvnoTec.ZaldeLix.Windows.Data;

namespace EvnoTec.ZaldeLix.DatabaseServices
{
    [DefaultMember("Item")]
    public class DbObjectCollection : DataItemCollection
    {
        internal unsafe DbObjectCollection(ZcDiObservableCollection* pImp)
            : base(pImp)
        { }
    }
}

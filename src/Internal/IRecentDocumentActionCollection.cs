/*
 * Assembly-internal contract in which Add takes an id and returns a RecentDocumentAction.
 */
using System.Runtime.CompilerServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
  interface IRecentDocumentActionCollection
  {
    RecentDocumentAction Add(string id);
    void Clear();
    void Iterate();
  }
}

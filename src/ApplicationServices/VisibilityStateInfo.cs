/*
 * Mutable holder of three public fields with no initializers, so the state list is null until a
 * caller assigns it.
 */
using System.Collections.Generic;

namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class VisibilityStateInfo
    {
        public bool m_bHasVisibilityParameter;
        public int m_nCurrentState;
        public List<string> m_listStates;
    }
}

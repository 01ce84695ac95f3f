/*
 * Exposes two ArrayList fields through get-only properties that return the stored references, so
 * callers share and can change those lists.
 */
using System.Collections;
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.Internal
{
    public class DxLegacyBinaryTemplate
    {
        private ArrayList m_blockList;

        private ArrayList m_attributeList;

        private bool m_bLoadedZcDxNotify;

        public ArrayList BlockList => this.m_blockList;

        public ArrayList AttributeList => this.m_attributeList;
    }
}

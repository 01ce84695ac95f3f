/*
 * Holds an undo command's global and local names, copied into managed strings from native
 * null-terminated buffers at construction, plus its snapshot id.
 */
namespace EvnoTec.ZaldeLix.ApplicationServices
{
    public sealed class MgdUndoCommandInfo
    {
        public string globalName;
        public string localName;
        public int snapshotId;
        public unsafe MgdUndoCommandInfo(char* pGlobalName, char* pLocalName, int ssId)
        {
            globalName = new string(pGlobalName);
            localName = new string(pLocalName);
            snapshotId = ssId;
        }
    }
}

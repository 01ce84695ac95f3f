/*
 * Pairs a snapshot URL with a target block name; both are set once by the constructor and exposed
 * only through getters.
 */
namespace EvnoTec.ZaldeLix.Internal
{
    public class BlockSnapshotInfo
    {

        private string _snapshotUrl;
        private string _targetBlockName;

        public BlockSnapshotInfo(string snapshotUrl, string targetBlockName)
        {
            _snapshotUrl = snapshotUrl;
            _targetBlockName = targetBlockName;
        }

        public string targetBlockName
        {
            get
            {
                return _targetBlockName;
            }
        }

        public string snapshotUrl
        {
            get
            {
                return _snapshotUrl;
            }
        }
    }
}

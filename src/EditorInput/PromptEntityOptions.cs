using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for picking one entity.
    /// </summary>
    public sealed class PromptEntityOptions : PromptOptions
    {
        #region private member variables
        private bool mbAllowNone;
        #endregion

        #region signatures
        public PromptEntityOptions(string message)
            : base(message)
        {
        }

        public PromptEntityOptions(string messageAndKeywords, string globalKeywords)
            : base(messageAndKeywords, globalKeywords)
        {
        }
        #endregion

        #region public member features
        public bool AllowNone
        {
            get { return mbAllowNone; }
            set { mbAllowNone = value; }
        }
        #endregion

        #region members exposed to internal
        internal override PromptResult DoIt()
        {
            Module1.zcedInitGet(GetNoNullFlag(mbAllowNone), Keywords.ToNativeList());
            ObjectId id;
            Point3d pickedPoint;
            int status = Module1.zcedEntSel(GetDisplayMessage(), out id, out pickedPoint);
            return Complete(status, new PromptEntityResult(PromptStatus.OK, id, pickedPoint));
        }
        #endregion
    }
}

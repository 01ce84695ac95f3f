/*
 * Asks the user to pick one entity, reaching into nested containers, through zcedNEntSelP. Only
 * the no-null flag from AllowNone goes to zcedInitGet, together with the keyword list. The native
 * call fills in the picked id, the pick point, a transform matrix and the container ids, and all
 * of these go into a PromptNestedEntityResult marked OK before Complete handles the status.
 */
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for picking one entity, also inside block references.
    /// </summary>
    public sealed class PromptNestedEntityOptions : PromptOptions
    {
        #region private member variables
        private bool mbAllowNone;
        #endregion

        #region signatures
        public PromptNestedEntityOptions(string message)
            : base(message)
        {
        }

        public PromptNestedEntityOptions(string messageAndKeywords, string globalKeywords)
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
            // Unlike point prompts, no dashed-line or arbitrary-input bits are added here.
            Module1.zcedInitGet(GetNoNullFlag(mbAllowNone), Keywords.ToNativeList());
            ObjectId id;
            Point3d pickedPoint;
            Matrix3d transform;
            ObjectId[] containers;
            int status = Module1.zcedNEntSelP(GetDisplayMessage(), out id, out pickedPoint, out transform, out containers);
            return Complete(status, new PromptNestedEntityResult(PromptStatus.OK, id, pickedPoint, transform, containers));
        }
        #endregion
    }
}

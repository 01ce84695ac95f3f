/*
 * Asks the host for the opposite corner of a rectangle anchored at BasePoint. Because it derives
 * from the point options, DoIt reuses their GetInitGetFlags, so AllowNone, UseDashedLine and
 * AllowArbitraryInput apply to corner prompts as well.
 */
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for the opposite corner of a rectangle whose first corner is the base point.
    /// </summary>
    public sealed class PromptCornerOptions : PromptPointOptions
    {
        #region signatures
        public PromptCornerOptions(string message, Point3d basePoint)
            : base(message)
        {
            BasePoint = basePoint;
            UseBasePoint = true;
        }

        public PromptCornerOptions(string messageAndKeywords, string globalKeywords, Point3d basePoint)
            : base(messageAndKeywords, globalKeywords)
        {
            BasePoint = basePoint;
            UseBasePoint = true;
        }
        #endregion

        #region members exposed to internal
        internal override PromptResult DoIt()
        {
            // zcedInitGet runs before every get call in these options, so the flags and keywords
            // are registered for the call that follows.
            Module1.zcedInitGet(GetInitGetFlags(), Keywords.ToNativeList());
            Point3d value;
            // BasePoint is passed directly, so the corner is measured from it whatever
            // UseBasePoint holds.
            int status = Module1.zcedGetCorner(BasePoint, GetDisplayMessage(), out value);
            return Complete(status, new PromptPointResult(PromptStatus.OK, value));
        }
        #endregion
    }
}

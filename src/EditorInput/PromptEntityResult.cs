using System;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// The answer to an entity prompt: the entity picked and the point it was picked at.
    /// </summary>
    public class PromptEntityResult : PromptResult
    {
        #region private member variables
        private ObjectId mObjectId;
        private Point3d mPickedPoint;
        #endregion

        #region signatures
        internal PromptEntityResult(PromptStatus status, ObjectId objectId, Point3d pickedPoint)
            : base(status, null)
        {
            mObjectId = objectId;
            mPickedPoint = pickedPoint;
        }

        /// <summary>
        /// A keyword answer, or a status with no entity: the id is null.
        /// </summary>
        internal PromptEntityResult(PromptStatus status, string keyword)
            : base(status, keyword)
        {
            mObjectId = ObjectId.Null;
        }
        #endregion

        #region public member features
        public ObjectId ObjectId
        {
            get { return mObjectId; }
        }

        public Point3d PickedPoint
        {
            get { return mPickedPoint; }
        }

        public override string ToString(IFormatProvider provider)
        {
            if (Status == PromptStatus.Keyword)
                return base.ToString(provider);
            return String.Format(provider, "({0},{1},{2})", Status, mObjectId, mPickedPoint);
        }
        #endregion
    }
}

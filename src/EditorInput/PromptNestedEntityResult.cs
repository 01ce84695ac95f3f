using System;
using System.Text;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// The answer to a nested entity prompt: the entity picked inside its block references, the
    /// transform from the entity's block to the current space, and the references that contain it,
    /// innermost first.
    /// </summary>
    public sealed class PromptNestedEntityResult : PromptEntityResult
    {
        #region private member variables
        private Matrix3d mTransform;
        private ObjectId[] mContainers;
        #endregion

        #region signatures
        internal PromptNestedEntityResult(PromptStatus status, ObjectId objectId, Point3d pickedPoint, Matrix3d transform, ObjectId[] containers)
            : base(status, objectId, pickedPoint)
        {
            mTransform = transform;
            mContainers = containers ?? new ObjectId[0];
        }

        internal PromptNestedEntityResult(PromptStatus status, string keyword)
            : base(status, keyword)
        {
            mTransform = Matrix3d.Identity;
            mContainers = new ObjectId[0];
        }
        #endregion

        #region public member features
        public Matrix3d Transform
        {
            get { return mTransform; }
        }

        /// <summary>
        /// A copy, so callers cannot change the result.
        /// </summary>
        public ObjectId[] GetContainers()
        {
            return (ObjectId[])mContainers.Clone();
        }

        public override string ToString(IFormatProvider provider)
        {
            if (Status == PromptStatus.Keyword)
                return base.ToString(provider);
            StringBuilder sb = new StringBuilder();
            foreach (ObjectId id in mContainers)
                sb.Append(id.ToString());
            return String.Format(provider, "({0},{1},{2},{3},({4}))", Status, ObjectId, PickedPoint, mTransform.ToString(provider), sb);
        }
        #endregion
    }
}

/*
 * Holds a transform and the ids of the containers for one selected entry, and formats them as
 * text.
 */
using System;
using System.Text;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public class SelectionDetails
    {
        ObjectId[] mObjIds;
        Matrix3d mMatrix3d;
        /// <summary>
        /// The transform of the nested entity under the pick and its containers, as the host's
        /// selection reports them for the optional details.
        /// </summary>
        internal SelectionDetails(Matrix3d transform, ObjectId[] containers)
        {
            mMatrix3d = transform;
            mObjIds = containers;
        }
        public ObjectId[] GetContainers()
        {
            // The stored array itself is returned, not a copy, so a caller that changes its
            // elements changes this object's containers.
            return mObjIds;
        }
        public string ToString(System.IFormatProvider provider)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("(");
            sb.Append(mMatrix3d.ToString(provider));
            // A null container array counts as empty, so the text is then just the transform
            // inside parentheses.
            foreach (ObjectId objId in mObjIds ?? new ObjectId[0])
            {
                // Ids are appended with no separator and are formatted without the provider.
                sb.Append(objId.ToString());
            }
            sb.Append(")");
            return sb.ToString();
        }
        public override string ToString()
        {
            return ToString(null);
        }
        public Matrix3d Transform
        {
            get {
                return mMatrix3d;
            }
        }
    }
}

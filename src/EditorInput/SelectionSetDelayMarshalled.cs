using System.Runtime.ExceptionServices;
using System.Collections;
using System.Runtime.InteropServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed partial class SelectionSetDelayMarshalled : SelectionSet
    {
        ZdsName mZdsName;
        int mLenght;
        ObjectId[] mObjIds;
        ArrayList mArrList;
        /// <summary>
        /// The ids are copied, so a caller that changes its array afterwards does not change the
        /// set. No native set exists until one is asked for.
        /// </summary>
        internal SelectionSetDelayMarshalled(ObjectId[] ids)
        {
            mObjIds = (ObjectId[])ids.Clone();
            mLenght = mObjIds.Length;
        }
        /// <summary>
        /// Copies the ids out of a native id array; a null array gives an empty set.
        /// </summary>
        internal unsafe SelectionSetDelayMarshalled(Cd_ObjectId* objectIds)
        {
            int length = objectIds == null ? 0 : objectIds->length();
            mObjIds = new ObjectId[length];
            for (int i = 0; i < length; i++)
            {
                mObjIds[i] = objectIds->at(i);
            }
            mLenght = length;
        }
        /// <summary>
        /// A set made by a selection keeps the host's selection set under its name, so that how
        /// each object was selected can be marshalled when it is first asked for; Dispose frees it.
        /// </summary>
        internal unsafe SelectionSetDelayMarshalled(Cd_ObjectId* objectIds, ZdsName name)
            : this(objectIds)
        {
            mZdsName = name;
        }
        /// <summary>
        /// A copy of the ids, in selection order.
        /// </summary>
        public sealed override ObjectId[] GetObjectIds()
        {
            return (ObjectId[])mObjIds.Clone();
        }
        /// <summary>
        /// The selected objects are made on first access and kept. With the host's set, each tells
        /// how it was selected (a pick with its pick point, a window or crossing with the polygon's
        /// corners, a fence with its crossings, and the optional details); without it only the ids
        /// are known, so each is a non-graphical selection without a marker.
        /// </summary>
        public sealed override SelectedObject this[int index]
        {
            get {
                if (mArrList == null)
                {
                    ArrayList list = new ArrayList(mLenght);
                    for (int i = 0; i < mLenght; i++)
                    {
                        list.Add(MarshalSelectedObject(i) ?? new SelectedObject(mObjIds[i], SelectionMethod.NonGraphical, System.IntPtr.Zero));
                    }
                    mArrList = list;
                }
                return (SelectedObject)mArrList[index];
            }
        }
        /// <summary>
        /// Reads the host's description of the entry (see zcedSSNameX); null when the host's set is
        /// gone or says nothing of the entry.
        /// </summary>
        private unsafe SelectedObject MarshalSelectedObject(int index)
        {
            if (mZdsName.name1 == 0)
            {
                return null;
            }
            ZdsName name = mZdsName;
            resbuf* details;
            if (Module1.zcedSSNameX((long*)&name, index, out details) != (int)PromptStatus.OK)
            {
                return null;
            }
            TypedValue[] values;
            try
            {
                values = ResultBuffer.Create(new System.IntPtr(details), false).AsArray();
            }
            finally
            {
                Module1.zcutRelRb(details);
            }
            SelectionMethod method = (SelectionMethod)System.Convert.ToInt32(values[1].Value);
            ObjectId id = (ObjectId)values[2].Value;
            System.IntPtr marker = new System.IntPtr(System.Convert.ToInt64(values[3].Value));
            System.Collections.Generic.List<PickPointDescriptor> points = new System.Collections.Generic.List<PickPointDescriptor>();
            SelectionDetails optional = null;
            int at = 4;
            while (at < values.Length && values[at].TypeCode == 5016)
            {
                if (values[at + 1].TypeCode == 5003)
                {
                    Point3d point = (Point3d)values[at + 2].Value;
                    Point3d direction = (Point3d)values[at + 3].Value;
                    points.Add(new PickPointDescriptor((PickPointKind)System.Convert.ToInt32(values[at + 1].Value), point, new Vector3d(direction.X, direction.Y, direction.Z)));
                    at += 5;
                }
                else
                {
                    double[] matrix = new double[16];
                    for (int i = 0; i < 16; i++)
                    {
                        matrix[i] = System.Convert.ToDouble(values[at + 1 + i].Value);
                    }
                    at += 17;
                    System.Collections.Generic.List<ObjectId> containers = new System.Collections.Generic.List<ObjectId>();
                    while (values[at].TypeCode == 5006)
                    {
                        containers.Add((ObjectId)values[at++].Value);
                    }
                    at++;
                    optional = new SelectionDetails(new Matrix3d(matrix), containers.ToArray());
                }
            }
            SelectedObject selected;
            switch (method)
            {
                case SelectionMethod.PickPoint:
                    selected = new PickPointSelectedObject(id, method, marker, points.Count > 0 ? points[0] : new PickPointDescriptor());
                    break;
                case SelectionMethod.Window:
                case SelectionMethod.Crossing:
                    CrossingOrWindowSelectedObject polygon = new CrossingOrWindowSelectedObject(id, method, marker);
                    polygon.SetPickPoints(points.ToArray());
                    selected = polygon;
                    break;
                case SelectionMethod.Fence:
                    selected = new FenceSelectedObject(id, method, marker, points.ToArray());
                    break;
                default:
                    selected = new SelectedObject(id, method, marker);
                    break;
            }
            selected.OptionalDetails = optional;
            return selected;
        }
        /// <summary>
        /// Frees the native set stored with this set, if there is one.
        /// </summary>
        private unsafe void FreeNativeSet()
        {
            if (mZdsName.name1 != 0)
            {
                ZdsName name = mZdsName;
                mZdsName = new ZdsName();
                Module1.zcedSSFree((long*)&name);
            }
        }
        internal sealed override ZdsName GetZdsName()
        {
            // A zero first word means no name was stored here, so the base class supplies one.
            if (mZdsName.name1 != 0)
            {
                return mZdsName;
            }
            else
            {
                return base.GetZdsName();
            }
        }
        public sealed override IEnumerator GetEnumerator()
        {
            return new SelectedObjectEnumerator(this);
        }
        public AdsName Name
        {
            get {
                // Converts the stored name even when it is zero, without the fallback GetZdsName
                // uses.
                return ZdsName.FromZds(mZdsName);
            }
        }
        public override int Count
        {
            get {
                // Returns the stored length rather than a count taken from mObjIds.
                return mLenght;
            }
        }
        /// <summary>
        /// Lets a native fault during cleanup reach the finally block, so base disposal still runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected sealed override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Native cleanup runs only on explicit disposal, never from the finalizer.
                    FreeNativeSet();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }
}

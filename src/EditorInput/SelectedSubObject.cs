/*
 * Holds one selected subentity's path, its selection method and its graphics-system marker, and
 * formats them as text. The marker is stored as an IntPtr; the obsolete constructor and property
 * that take or give a long convert to and from it.
 */
using System;
using EvnoTec.ZaldeLix.DatabaseServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// One subentity (face, edge or vertex) of a selected object, with how it was selected.
    /// </summary>
    public class SelectedSubObject
    {
        FullSubentityPath mPath;
        SelectionMethod mSelMethod;
        /// <summary>
        /// Kept as IntPtr, so the marker is pointer-sized; the long overloads convert at the
        /// boundary.
        /// </summary>
        IntPtr mGraphicsSystemMarker;

        public SelectedSubObject(FullSubentityPath path, SelectionMethod method, IntPtr gsMarker)
        {
            mPath = path;
            mSelMethod = method;
            mGraphicsSystemMarker = gsMarker;
        }

        [Obsolete("Use overload taking System::IntPtr instead.")]
        public SelectedSubObject(FullSubentityPath path, SelectionMethod method, long gsMarker)
        {
            mPath = path;
            mSelMethod = method;
            // In a 32-bit process, a marker outside the 32-bit range makes the IntPtr constructor
            // throw OverflowException.
            mGraphicsSystemMarker = new IntPtr(gsMarker);
        }

        /// <summary>
        /// Writes "(path ids,method,marker)", the ids one after another.
        /// </summary>
        public virtual string ToString(IFormatProvider provider)
        {
            System.Text.StringBuilder ids = new System.Text.StringBuilder();
            foreach (ObjectId id in mPath.GetObjectIds())
                ids.Append(id.ToString());
            // The marker is written through ToInt64, so the text has the same form in 32-bit and
            // 64-bit processes.
            return string.Format(provider, "(({0}),{1},{2})", ids, mSelMethod, mGraphicsSystemMarker.ToInt64());
        }

        public override string ToString()
        {
            // A null provider makes string.Format use the current culture.
            return ToString(null);
        }

        public FullSubentityPath FullSubentityPath
        {
            get { return mPath; }
        }

        public SelectionMethod SelectionMethod
        {
            get { return mSelMethod; }
        }

        [Obsolete("Use GraphicsSystemMarkerPtr instead.")]
        public long GraphicsSystemMarker
        {
            get { return mGraphicsSystemMarker.ToInt64(); }
        }

        public IntPtr GraphicsSystemMarkerPtr
        {
            get { return mGraphicsSystemMarker; }
        }
    }
}

using System;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Options for dragging a selection set: while the user moves the cursor the host calls the
    /// callback with the cursor point, and the callback gives the transform to show the set with.
    /// </summary>
    public sealed class PromptDragOptions : PromptOptions
    {
        #region private member variables
        private SelectionSet mSelection;
        private DragCallback mCallback;
        private DragCursor mCursor;
        #endregion

        #region signatures
        public PromptDragOptions(SelectionSet selection, string message, DragCallback callback)
            : base(message)
        {
            mSelection = selection;
            mCallback = callback;
            mCursor = DragCursor.Normal;
        }

        public PromptDragOptions(SelectionSet selection, string messageAndKeywords, string globalKeywords, DragCallback callback)
            : base(messageAndKeywords, globalKeywords)
        {
            mSelection = selection;
            mCallback = callback;
            mCursor = DragCursor.Normal;
        }
        #endregion

        #region public member features
        public SelectionSet Selection
        {
            get { return mSelection; }
        }

        public DragCallback Callback
        {
            get { return mCallback; }
        }

        public DragCursor Cursor
        {
            get { return mCursor; }
            set { mCursor = value; }
        }
        #endregion

        #region members exposed to internal
        /// <summary>
        /// The host works on a native copy of the selection set, which is freed afterwards.
        /// </summary>
        internal new unsafe PromptPointResult DoIt()
        {
            if (mSelection == null)
                throw new ArgumentNullException("Selection");
            if (mCallback == null)
                throw new ArgumentNullException("Callback");

            Module1.zcedInitGet(GetNoNullFlag(false), Keywords.ToNativeList());
            ZdsName name = mSelection.GetZdsNameCopy();
            Point3d value;
            int status;
            try
            {
                status = Module1.zcedDragGen((long*)&name, GetDisplayMessage(), (int)mCursor, mCallback, out value);
            }
            finally
            {
                SelectionSet.FreeZdsName(mSelection, name);
            }
            return (PromptPointResult)Complete(status, new PromptPointResult(PromptStatus.OK, value));
        }
        #endregion
    }
}

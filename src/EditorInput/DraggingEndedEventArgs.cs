using System;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// Raised when a drag ends: how it ended, the point picked, and the offset the dragged objects
    /// were moved by.
    /// </summary>
    public sealed class DraggingEndedEventArgs : EventArgs
    {
        private PromptStatus mStatus;
        private Point3d mPickPoint;
        private Vector3d mOffset;

        internal DraggingEndedEventArgs(PromptStatus status, Point3d pickPoint, Vector3d offset)
        {
            mStatus = status;
            mPickPoint = pickPoint;
            mOffset = offset;
        }

        public PromptStatus Status
        {
            get { return mStatus; }
        }

        public Point3d PickPoint
        {
            get { return mPickPoint; }
        }

        public Vector3d Offset
        {
            get { return mOffset; }
        }
    }
}

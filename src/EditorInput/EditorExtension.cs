using System;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.ApplicationServices;
using DrawingPoint = System.Drawing.Point;
using EvnoTec.ZaldeLix.GraphicsInterface;

namespace EvnoTec.ZaldeLix.EditorInput
{
    /// <summary>
    /// These are overloads that accept System.Drawing points and convert them to System.Windows
    /// points before calling the Editor members of the same name.
    /// </summary>
    public static class EditorExtension
    {
        #region signatures

        /// <summary>
        /// Get viewport number by point
        /// </summary>
        /// <param name="point">point</param>
        /// <returns>number</returns>
        public static int GetViewportNumber(this Editor editor, DrawingPoint point)
        {
            // The point is converted first because the Editor overload takes a
            // System.Windows.Point.
            System.Windows.Point winPoint = Application.ToSystemWindowsPoint(point);
            return editor.GetViewportNumber(winPoint);
        }

        /// <summary>
        /// Convert a point to Screen
        /// </summary>
        /// <param name="pt">point</param>
        /// <param name="viewportNumber">number</param>
        /// <returns>drawing point</returns>
        public static DrawingPoint PointToScreen(this Editor editor, Point3d pt, int viewportNumber)
        {
            // The screen result comes back as a System.Windows point and is converted to
            // System.Drawing for Windows Forms callers.
            return Application.ToSystemDrawingPoint(editor.PointToScreen(pt, viewportNumber));
        }

        /// <summary>
        /// Convert a screen point to world point
        /// </summary>
        /// <param name="pt">point</param>
        /// <param name="viewportNumber">number</param>
        /// <returns>3d point</returns>
        public static Point3d PointToWorld(this Editor editor, DrawingPoint pt, int viewportNumber)
        {
            System.Windows.Point winPoint = Application.ToSystemWindowsPoint(pt);
            return editor.PointToWorld(winPoint, viewportNumber);
        }

        /// <summary>
        /// Convert a screen point to world point
        /// </summary>
        /// <param name="editor">the editor</param>
        /// <param name="pt">screen point</param>
        /// <returns>3d point</returns>
        public static Point3d PointToWorld(this Editor editor, DrawingPoint pt)
        {
            // With no viewport number given, the Editor overload picks the viewport itself.
            System.Windows.Point winPoint = Application.ToSystemWindowsPoint(pt);
            return editor.PointToWorld(winPoint);
        }

        /// <summary>
        /// To start user interactive based on modal form
        /// </summary>
        /// <param name="modalForm">the form reference</param>
        /// <returns></returns>
        public static EditorUserInteraction StartUserInteraction(this Editor editor, System.Windows.Forms.Control modalForm)
        {
            // Reading Handle forces creation of the control's window handle if it does not exist
            // yet.
            IntPtr hWnd = modalForm.Handle;
            return editor.StartUserInteraction(hWnd);
        }
        #endregion
    }
}

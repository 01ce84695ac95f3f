/*
 * Carries one point-input notification to handlers: a graphics system marker, the input point
 * context and the point filter result. A handler sets Handled to report that it dealt with the
 * input. There are three internal constructors. One leaves the marker at zero and the context and
 * result null, one takes managed values as given, and one wraps native input-point and
 * filter-result pointers.
 */
using System.Runtime.InteropServices;
using System;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Internal;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.GraphicsInterface;
namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed class PointInputEventArgs : EventArgs
    {
        bool m_Handled;
        IntPtr m_gsMarker;
        InputPointContext m_context;
        PointFilterResult m_result;
        public bool Handled
        {
            // U1 marshalling makes the flag a one-byte boolean at the native boundary, in both
            // directions.
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                return m_Handled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                m_Handled = value;
            }
        }
        public PointFilterResult Result
        {
            get {
                return m_result;
            }
        }
        public InputPointContext Context
        {
            get {
                return m_context;
            }
        }
        public IntPtr GraphicsSystemMarker
        {
            get {
                return m_gsMarker;
            }
        }
        /// <summary>
        /// Context and Result are null for args built this way, so handlers reading them must allow
        /// for null.
        /// </summary>
        internal PointInputEventArgs()
        {
            m_gsMarker = IntPtr.Zero;
            m_context = null;
            m_result = null;
        }
        internal PointInputEventArgs(IntPtr gsMarker, InputPointContext context, PointFilterResult result)
        {
            m_gsMarker = gsMarker;
            m_context = context;
            m_result = result;
        }
        /// <summary>
        /// The context and result wrap the native input point and filter result, which are valid
        /// only during the callback.
        /// </summary>
        internal unsafe PointInputEventArgs(int gsMarker, ZcEdInputPoint *pt, ZcEdInputPointFilterResult *result)
        {
            // The int marker is widened to a pointer-sized handle, so GraphicsSystemMarker has the
            // same type whichever constructor ran.
            m_gsMarker = new IntPtr(gsMarker);
            m_context = new InputPointContext(pt);
            m_result = new PointFilterResult(result, null);
        }
    }
}

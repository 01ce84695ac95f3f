/*
 * Wraps the native input-point and filter-result objects that a point filter receives, and exposes
 * them as managed properties and arrays. PointFilterEventArgs holds both raw pointers. It creates
 * an InputPointContext and a PointFilterResult the first time each is accessed, so each event args
 * object makes at most one of each. InputPointContext reads its array-valued data from the native
 * object once and caches the managed copies, while its scalar properties read through the pointer
 * on every access. Disposing the event args nulls its own pointers and disposes any context or
 * result it created, which nulls their pointers in turn, so none of them may be used after that.
 */
using System;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.ApplicationServices;

namespace EvnoTec.ZaldeLix.EditorInput
{
    public sealed partial class InputPointContext : System.IDisposable
    {
        /// <summary>
        /// Native input point that every getter reads through. The constructor only stores it, and
        /// Dispose sets it to null without freeing it.
        /// </summary>
        unsafe ZcEdInputPoint* m_pInputPoint;
        /// <summary>
        /// Managed copies of the native arrays. Each is filled on the first call of its getter and
        /// returned as the same array after that; null means it has not been read yet.
        /// </summary>
        Curve3d[] m_alignmentPaths;
        CustomObjectSnapMode[] m_custOsnapModes;
        CustomObjectSnapMode[] m_custOsnapModeOverrieds;
        FullSubentityPath[] m_pickedEntities;
        FullSubentityPath[] m_keyEntities;

        unsafe internal InputPointContext(ZcEdInputPoint *inputPt)
        {
            m_pInputPoint = inputPt;
        }

        /// <summary>
        /// Returns the cached array, so all callers share one instance and see any element another
        /// caller replaced. A null native list is cached as an empty array, so the native list is
        /// read only once.
        /// </summary>
        public unsafe CustomObjectSnapMode[] GetCustomObjectSnapModes()
        {
            if (null == m_custOsnapModes)
            {
                m_custOsnapModes = GetCustomObjectSnapModes(m_pInputPoint->GetCustomObjectSnapModes());
            }
            return m_custOsnapModes;
        }

        /// <summary>
        /// Caches the same way as GetCustomObjectSnapModes, but reads the override list instead.
        /// </summary>
        public unsafe CustomObjectSnapMode[] GetCustomObjectSnapOverrides()
        {
            if (m_custOsnapModeOverrieds == null)
            {
                m_custOsnapModeOverrieds = GetCustomObjectSnapModes(m_pInputPoint->GetCustomObjectSnapModeOverrides());
            }
            return m_custOsnapModeOverrieds;
        }

        /// <summary>
        /// Copies the modes of a native mode list into a new array; a null list gives an empty one.
        /// </summary>
        private static unsafe CustomObjectSnapMode[] GetCustomObjectSnapModes(ZcDbCustomOsnapModeArray* modes)
        {
            int length = modes == null ? 0 : modes->length();
            CustomObjectSnapMode[] result = new CustomObjectSnapMode[length];
            // The length is read once before the loop. For example, a list of 3 modes is copied at
            // indexes 0, 1 and 2 in order.
            for (int i = 0; i < length; i++)
            {
                result[i] = modes->at(i);
            }
            return result;
        }

        /// <summary>
        /// The paths are copied once and cached, as the object snap modes are.
        /// </summary>
        public unsafe FullSubentityPath[] GetPickedEntities()
        {
            // The helper turns a null native list into an empty array, which is non-null, so the
            // native call is made at most once even when nothing was picked.
            if (null == m_pickedEntities)
            {
                m_pickedEntities = GetFullSubentityPaths(m_pInputPoint->pickedEntities());
            }
            return m_pickedEntities;
        }

        /// <summary>
        /// Cached the same way as GetPickedEntities, reading the key-point list instead.
        /// </summary>
        public unsafe FullSubentityPath[] GetKeyPointEntities()
        {
            if (null == m_keyEntities)
            {
                m_keyEntities = GetFullSubentityPaths(m_pInputPoint->keyPointEntities());
            }
            return m_keyEntities;
        }

        public unsafe Curve3d[] GetAlignmentPaths()
        {
            if (null == m_alignmentPaths)
            {
                // Copies inline rather than through a helper, but keeps the same rule: a null
                // native array gives an empty array, which is cached.
                ZcGeCurve3dArray* paths = m_pInputPoint->alignmentPaths();
                int length = paths == null ? 0 : paths->length();
                m_alignmentPaths = new Curve3d[length];
                for (int i = 0; i < length; i++)
                {
                    m_alignmentPaths[i] = paths->at(i);
                }
            }
            return m_alignmentPaths;
        }

        private static unsafe FullSubentityPath[] GetFullSubentityPaths(ZcDbFullSubentPathArray* paths)
        {
            int length = paths == null ? 0 : paths->length();
            FullSubentityPath[] result = new FullSubentityPath[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = paths->at(i);
            }
            return result;
        }

        public unsafe EvnoTec.ZaldeLix.ApplicationServices.Document Document
        {
            // Calls Document.Create on every access; nothing is cached here, unlike the arrays.
            get { return EvnoTec.ZaldeLix.ApplicationServices.Document.Create(m_pInputPoint->document()); }
        }

        /// <summary>
        /// The point the host computed from the input (after snaps and filters so far), and the raw
        /// point the input gave.
        /// </summary>
        public unsafe Point3d ComputedPoint
        {
            get { return m_pInputPoint->computedPoint(); }
        }

        public unsafe Point3d RawPoint
        {
            get { return m_pInputPoint->rawPoint(); }
        }

        /// <summary>
        /// These point getters go to the native object on every read, so each value reflects the
        /// native state at the moment of the call.
        /// </summary>
        public unsafe Point3d LastPoint
        {
            get { return m_pInputPoint->lastPoint(); }
        }

        public unsafe Point3d GrippedPoint
        {
            get { return m_pInputPoint->grippedPoint(); }
        }

        public unsafe Point3d ObjectSnappedPoint
        {
            get { return m_pInputPoint->osnappedPoint(); }
        }

        public unsafe ViewportDraw DrawContext
        {
            get
            {
                // The native pointer is wrapped in an IntPtr because RXObject.Create takes one. A
                // new wrapper is created on every access.
                IntPtr pObj = new IntPtr(m_pInputPoint->DrawContext());
                return ((ViewportDraw)RXObject.Create(pObj, false));
            }
        }

        public unsafe PointHistoryBits History
        {
            get {
                // The native value is cast straight to the flags enum with no check, so bits
                // outside the named members pass through unchanged.
                return (PointHistoryBits)m_pInputPoint->History();
            }
        }

        public unsafe ObjectSnapMasks ObjectSnapMask
        {
            get
            {
                // Uses the same unchecked cast as History. ObjectSnapOverrides below does the same
                // with the override mask.
                return (ObjectSnapMasks)m_pInputPoint->ObjectSnapMask();
            }
        }

        public unsafe ObjectSnapMasks ObjectSnapOverrides
        {
            get
            {
                return (ObjectSnapMasks)m_pInputPoint->ObjectSnapOverrides();
            }
        }

        public unsafe bool PointComputed
        {
            get {
                return m_pInputPoint->PointComputed();
            }
        }

        public unsafe string ToolTipText
        {
            get {
                // new string(char*) copies the characters up to the first null character; a null
                // pointer gives an empty string. A new string is made on each read.
                return new string(m_pInputPoint->ToolTipString());
            }
        }

        /// <summary>
        /// Only drops the pointer and does not free the native object. Calling it again just sets
        /// null once more.
        /// </summary>
        protected unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_pInputPoint = null;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }

    public sealed class PointFilterResult : IDisposable
    {
        /// <summary>
        /// Both pointers are stored as given by the constructor and are not freed by this class.
        /// </summary>
        unsafe ZcMgPointFilter* mpMgPointFltr;
        unsafe ZcEdInputPointFilterResult* m_pFilterResult;
        unsafe internal PointFilterResult(ZcEdInputPointFilterResult *filterRet, ZcMgPointFilter *pMgPointFltr)
        {
            m_pFilterResult = filterRet;
            mpMgPointFltr = pMgPointFltr;
        }

        unsafe public bool DisplayObjectSnapGlyph
        {
            // Each getter and setter goes straight to the native result. Nothing is buffered on
            // the managed side, so a value set here changes the native result at once.
            get { return m_pFilterResult->DisplayObjectSnapGlyph(); }
            set { m_pFilterResult->SetDisplayObjectSnapGlyph(value); }
        }

        unsafe public bool Retry
        {
            get { return m_pFilterResult->Retry(); }
            set { m_pFilterResult->SetRetry(value); }
        }

        /// <summary>
        /// The point the host takes instead of the computed one.
        /// </summary>
        unsafe public Point3d NewPoint
        {
            get { return m_pFilterResult->NewPoint(); }
            set { m_pFilterResult->SetNewPoint(value); }
        }

        unsafe public string ToolTipText
        {
            // The getter copies the native text into a new string on each read. The setter hands
            // the managed string directly to the native setter.
            get { return new string(m_pFilterResult->ToolTipString()); }
            set { m_pFilterResult->SetToolTipString(value); }
        }

        unsafe protected void Dispose(bool disposing)
        {
            // Only the result pointer is cleared; after this, every property would dereference
            // null.
            if (disposing)
            {
                m_pFilterResult = null;
            }
        }

        // Interface functions
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public sealed class PointFilterEventArgs : System.EventArgs, IDisposable
    {
        // members variables
        bool mbIsCallNext;
        InputPointContext mInputContext;
        unsafe ZcMgPointFilter* mpPointFltr;
        unsafe ZcEdInputPoint *mpInputPoint;
        unsafe ZcEdInputPointFilterResult* mpInputResult;
        PointFilterResult mPointFltrRet;

        unsafe internal PointFilterEventArgs(ZcEdInputPoint *pInputParams, ZcEdInputPointFilterResult *pResultParams, ZcMgPointFilter *pFilter)
        {
            // CallNext stays true unless a handler sets it. Context and Result start null and are
            // created on first access, so a handler that never touches them allocates no wrappers.
            mbIsCallNext = true;
            mpInputResult = pResultParams;
            mpInputPoint = pInputParams;
            mInputContext = null;
            mPointFltrRet = null;
            mpPointFltr = pFilter;
        }

        unsafe protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                mpInputPoint = null;
                mpInputResult = null;
                // The context and result are disposed only if they were created, which nulls the
                // pointers they read through.
                if (null != mInputContext)
                    ((System.IDisposable)mInputContext).Dispose();
                if (null != mPointFltrRet)
                    ((System.IDisposable)mPointFltrRet).Dispose();
                mpPointFltr = null;
            }
        }

        // usecase members........
        public bool CallNext
        {
            get { return mbIsCallNext; }
            set { mbIsCallNext = value; }
        }

        unsafe public InputPointContext Context
        {
            get
            {
                if (null == mInputContext)
                {
                    // The context shares this object's input pointer. It is created once and
                    // disposed together with these args.
                    mInputContext = new InputPointContext(mpInputPoint);
                }
                return mInputContext;
            }
        }

        unsafe public PointFilterResult Result
        {
            get
            {
                if (null == mPointFltrRet)
                {
                    // Hands both the result pointer and the filter pointer to the wrapper. It is
                    // created once for each event args object.
                    mPointFltrRet = new PointFilterResult(mpInputResult, mpPointFltr);
                }
                return mPointFltrRet;
            }
        }

        // Inteface Member functions
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}

/*
 * Declares an abstract layout tab control with enums naming the actions and menu commands it
 * handles, plus the standard dispose pattern that sends explicit disposal and finalization to
 * separate private steps. It also declares capture flags for a disposable thumbnail enumerator.
 * Because the constructor is private, code outside the class cannot construct a derived type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Runtime;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.ApplicationServices;
using System.Runtime.ExceptionServices;

namespace EvnoTec.ZaldeLix.Internal
{
    public abstract class LayoutTabCtrl : IDisposable
    {
        public enum Method
        {
            None,
            LayoutFromTemplate,
            LayoutNew,
            LayoutDelete,
            LayoutRename,
            LayoutMove,
            TabSelChange,
            DragCopy,
            DragMove,
            Publish,
            Get,
            Deselect,
            Previous,
            Next
        }

        /// <summary>
        /// Members without an initializer continue from the one before, so FROM_TEMPLATE is 32867,
        /// MOVE is 32870, SELECT_ALL is 32871 and ACTIVATE_MODEL is 20.
        /// </summary>
        public enum Menu
        {
            NONE = 0,
            NEW = 32866,
            FROM_TEMPLATE,
            RENAME = 32869,
            MOVE,
            SELECT_ALL,
            ACTIVATE_LAST = 19,
            ACTIVATE_MODEL,
            PAGE_SETUP = 0x8068,
            PLOT = 0x807C,
            PUBLISH = 0x8080,
            SYNERGY = 0xDDF4,
            IMPORT_AS_SHEET = 0x8455,
            EXPORT_TO_MODEL = 0x8082,
            DOCK_ABOVE_STATUSBAR = 0xA1D2,
            DOCK_INLINE_STATUSBAR = 0xBE86,
        }

        private LayoutTabCtrl()
        {
        }

        public void Dragging(int dragging)
        {
        }

        public void ExecuteMenu(Menu menu)
        {
        }

        public void Invoke(Method method, IEnumerable<ObjectId> ids, int current, int selected)
        {
        }

        public void UpdateMenu(Dictionary<Menu, int> menu, int selected)
        {
        }

        private void _Finalize()
        {
        }

        private void _Dispose()
        {
        }

        /// <summary>
        /// disposing is true only when Dispose() calls this, which runs _Dispose; the finalizer
        /// passes false, so only _Finalize runs on that path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Dispose();
            }
            else
            {
                _Finalize();
            }
        }

        ~LayoutTabCtrl()
        { Dispose(false); }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after explicit disposal stops the finalizer from later
            // calling Dispose(false) on an object already disposed.
            GC.SuppressFinalize(this);
        }
    }

    public abstract class LayoutThumbnailEnumerator : DisposableWrapper
    {
        /// <summary>
        /// Each value is a single bit (1 and 2), so the two can be OR-ed together, giving 3 for
        /// both.
        /// </summary>
        public enum ThumbnailCaptureFlags
        {
            CaptureNone = 0,
            CaptureEmpty = 1 << 0,
            CaptureAll = 1 << 1
        }
    }
}

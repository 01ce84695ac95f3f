using System;
using System.Collections;
using System.Runtime.ExceptionServices;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Permissions;
using Microsoft.Win32;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Internal
{
    public partial class COwnerDrawComboBoxWrapper : ComboBox
    {
        private protected unsafe CWnd* m_pCtrl;

        private protected unsafe CFont* m_pFont;

        private MeasureItemEventHandler m_measureItem;

        private DrawItemEventHandler m_drawItem;

        /// <summary>
        /// Hides ComboBox.MeasureItem. Subscribers go into m_measureItem, not the base event, and
        /// OnMeasureItem calls them. Delegate.Combine with a null field just returns the new
        /// handler. Removing the last handler sets the field back to null.
        /// </summary>
        public new event MeasureItemEventHandler MeasureItem
        {
            add
            {
                m_measureItem = (MeasureItemEventHandler)Delegate.Combine(m_measureItem, value);
            }
            remove
            {
                m_measureItem = (MeasureItemEventHandler)Delegate.Remove(m_measureItem, value);
            }
        }

        /// <summary>
        /// Hides ComboBox.DrawItem the same way. Handlers live only in m_drawItem, OnDrawItem calls
        /// them, and removing the last one leaves the field null.
        /// </summary>
        public new event DrawItemEventHandler DrawItem
        {
            add
            {
                m_drawItem = (DrawItemEventHandler)Delegate.Combine(m_drawItem, value);
            }
            remove
            {
                m_drawItem = (DrawItemEventHandler)Delegate.Remove(m_drawItem, value);
            }
        }

        /// <summary>
        /// True when the combo box runs inside the host application rather than in a designer.
        /// </summary>
        private static bool InZcad
        {
            get { return ControlWrapper.InZcad; }
        }

        /// <summary>
        /// Lets go of the native control and font this combo box was drawn with.
        /// </summary>
        private unsafe void ReleaseUnmanaged()
        {
            m_pCtrl = null;
            m_pFont = null;
        }

        /// <summary>
        /// An owner-drawn item is measured and drawn by this class's own MeasureItem and DrawItem
        /// handlers.
        /// </summary>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            if (null != m_measureItem)
            {
                m_measureItem(this, e);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (null != m_drawItem)
            {
                m_drawItem(this, e);
            }
        }

        private void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        /// <summary>
        /// The flag is set only on paths that finish normally. If anything in the try block throws,
        /// the finally block disposes the half-built control before the exception leaves the
        /// constructor.
        /// </summary>
        internal unsafe COwnerDrawComboBoxWrapper()
        {
            m_pCtrl = null;
            m_pFont = null;
            bool flag = false;
            try
            {
                // Outside the host the constructor returns early. The Window back colour and the
                // style change are then skipped, and the control keeps the ComboBox defaults.
                if (!InZcad)
                {
                    flag = true;
                    return;
                }
                Color backColor = Color.FromKnownColor(KnownColor.Window);
                base.BackColor = backColor;
                // Turns off UserPaint and StandardClick, so painting and click handling follow the
                // non-user-paint path rather than this class's OnPaint.
                SetStyle(ControlStyles.UserPaint | ControlStyles.StandardClick, value: false);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Draws only a fixed placeholder line at the top-left corner. The brush is released in the
        /// finally block, so it is freed even if DrawString throws.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Brush brush = null;
            try
            {
                brush = new SolidBrush(base.ForeColor);
                e.Graphics.DrawString("No WYSWYG in designer", base.Font, brush, 0f, 0f);
            }
            finally
            {
                if (null != brush)
                {
                    brush.Dispose();
                }
            }
        }

        /// <summary>
        /// Both branches call base.Dispose from a finally block, so the base cleanup runs even if
        /// the release step throws. The attribute lets corrupted-state exceptions from that step
        /// reach this method's finally handling.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // With disposing true, cleanup goes through ReleaseManaged and then
            // base.Dispose(true). Otherwise ReleaseUnmanaged is called directly and the base gets
            // false.
            if (disposing)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(disposing: true);
                }
                return;
            }
            try
            {
                ReleaseUnmanaged();
            }
            finally
            {
                base.Dispose(disposing: false);
            }
        }
    }
    public sealed class CustomizationUtilities
    {
        private CustomizationUtilities()
        {
        }
    }
}

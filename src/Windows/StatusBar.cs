/*
 * Wraps a native status bar pointer and hands out collections of its panes and tray items; the
 * wrapper holds the pointer but never releases it.
 */
namespace EvnoTec.ZaldeLix.Windows
{
    using EvnoTec.ZaldeLix.Runtime;
    using EvnoTec.ZaldeLix.Windows;

    /// <summary>
    /// Represents a CAD Status Bar object, which contains a collection of
    /// StatusBar panes visible in the status bar.
    /// </summary>
    [EvnoTec.ZaldeLix.Runtime.Wrapper("ZcApStatusBar")]
    public sealed class StatusBar
    {
        unsafe private ZcApStatusBar * m_ZcApImpObj;

        unsafe protected StatusBar(ZcApStatusBar * impObj)
        {
            m_ZcApImpObj = impObj;
        }

        unsafe internal ZcApStatusBar * GetImpObj()
        {
            return m_ZcApImpObj;
        }

        /// <summary>
        /// Internal code wraps a native pointer through this method, since the constructor is not
        /// public.
        /// </summary>
        unsafe internal static StatusBar Create(ZcApStatusBar *impObj)
        {
            return new StatusBar(impObj);
        }

        unsafe public PaneCollection Panes
        {
            get
            {
                // Each read builds a new collection over the same native pointer rather than
                // returning a cached one.
                return new PaneCollection(this.m_ZcApImpObj);
            }
        }

        unsafe public TrayItemCollection TrayItems
        {
            get
            {
                return new TrayItemCollection(this.m_ZcApImpObj);
            }
        }
    }

}

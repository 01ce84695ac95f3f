using System;
using System.Security.Permissions;

namespace EvnoTec.ZaldeLix.Windows
{
    /// <summary>
    /// Provides a class that contain static methods concerning everything visual in
    /// ZaldeLix.
    /// </summary>
    public sealed class Visuals
    {
        // The private constructor prevents instantiation.
        private Visuals()
        {
        }

        /// <summary>
        /// Provides an icon object that descibes ZaldeLix's application icon.
        /// </summary>
        public static unsafe System.Drawing.Icon ApplicationIcon
        {
            get
            {
                // A null handle from the host yields null rather than an Icon.
                var hIcon = ZcUi.ZcUiGetApplicationIcon(0, false);
                if (hIcon != null)
                {
                    // Icon.FromHandle does not take ownership, so the handle is not destroyed when
                    // the Icon is disposed.
                    return System.Drawing.Icon.FromHandle(new IntPtr(hIcon));
                }
                return null;
            }
        }
    }
}

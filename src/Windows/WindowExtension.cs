/*
 * Extension methods let callers read and set a Window's position and size as System.Drawing
 * values, while the window itself stores them in device-independent System.Windows units.
 * Conversion in both directions goes through Application helpers, and each setter writes the
 * converted value straight back to the window. GetWnd exposes the window's native pointer typed as
 * CWnd for internal native calls.
 */
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Runtime;

namespace EvnoTec.ZaldeLix.Windows
{
    public static class WindowExtension
    {
        public static System.Drawing.Point GetLocation(this Window window)
        {
            return Application.ToSystemDrawingPoint(window.DeviceIndependentLocation);
        }
        public static System.Drawing.Size GetSize(this Window window)
        {
            return Application.ToSystemDrawingSize(window.DeviceIndependentSize);
        }

        public static void SetLocation(this Window window, System.Drawing.Point value)
        {
            // The incoming System.Drawing point is converted before assignment, because
            // DeviceIndependentLocation takes only a System.Windows.Point.
            System.Windows.Point point = Application.ToSystemWindowsPoint(value);
            window.DeviceIndependentLocation = point;
        }

        public static void SetSize(this Window window, System.Drawing.Size value)
        {
            System.Windows.Size size = Application.ToSystemWindowsSize(value);
            window.DeviceIndependentSize = size;
        }

        internal unsafe static CWnd* GetWnd(Window window)
        {
            var ptr = window.UnmanagedObject;
            return (CWnd*)ptr.ToPointer();
        }
    }
}

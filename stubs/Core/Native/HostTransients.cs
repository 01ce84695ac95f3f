// Stand-in for the host CAD's transient graphics: the drawables shown over the current drawing,
// drawn when added or updated, and the one that has captured the input. The captured transient gets
// each point the user gives before the prompt does, as the mouse click at the point's pixel (device
// input) and then as a point (point input), through the layer's native transient bridge; either can
// consume the input, and point input can change the point like a point filter.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.Geometry;
using EvnoTec.ZaldeLix.GraphicsInterface;
using EvnoTec.ZaldeLix.Runtime;

/// <summary>
/// The state of the layer's native transient bridge: the managed transient it calls into.
/// </summary>
internal sealed class HostTransient
{
    public HostTransient(Transient owner)
    {
        Owner = owner;
    }

    public readonly Transient Owner;
}

internal static unsafe class HostTransients
{
    private const int WM_LBUTTONDOWN = 0x201;
    private const uint MK_LBUTTON = 1;

    private sealed class Shown
    {
        public Drawable Drawable;
        public TransientDrawingMode Mode;
        public int SubDrawingMode;
        public int[] Viewports;
    }

    private static readonly List<Shown> s_shown = new List<Shown>();
    private static ZcMgTransient* s_captured;

    public static bool Add(Drawable drawable, TransientDrawingMode mode, int subDrawingMode, IntegerCollection viewportNumbers)
    {
        if (drawable == null || s_shown.Exists(s => s.Drawable == drawable))
        {
            return false;
        }
        Shown shown = new Shown();
        shown.Drawable = drawable;
        shown.Mode = mode;
        shown.SubDrawingMode = subDrawingMode;
        shown.Viewports = viewportNumbers == null ? new int[0] : viewportNumbers.ToArray();
        s_shown.Add(shown);
        Draw(drawable);
        return true;
    }

    /// <summary>
    /// An erased transient that had captured the input releases it.
    /// </summary>
    public static bool Erase(Drawable drawable)
    {
        if (s_shown.RemoveAll(s => s.Drawable == drawable) == 0)
        {
            return false;
        }
        if (s_captured != null && (IntPtr)s_captured == drawable.UnmanagedObject)
        {
            SetCaptured(null);
        }
        return true;
    }

    public static void Update(Drawable drawable)
    {
        if (s_shown.Exists(s => s.Drawable == drawable))
        {
            Draw(drawable);
        }
    }

    /// <summary>
    /// The graphics system asks for the attributes, then the world graphics, and the viewport
    /// graphics when the world draw asks for them.
    /// </summary>
    private static void Draw(Drawable drawable)
    {
        void* traits = NativeHeap.Alloc(typeof(DrawableTraits), 8);
        void* world = NativeHeap.Alloc(typeof(WorldDraw), 8);
        void* viewport = NativeHeap.Alloc(typeof(ViewportDraw), 8);
        try
        {
            drawable.SubSetAttributes((DrawableTraits)RXObject.Create((IntPtr)traits, false));
            if (!drawable.SubWorldDraw((WorldDraw)RXObject.Create((IntPtr)world, false)))
            {
                drawable.SubViewportDraw((ViewportDraw)RXObject.Create((IntPtr)viewport, false));
            }
        }
        finally
        {
            NativeHeap.Free(traits);
            NativeHeap.Free(world);
            NativeHeap.Free(viewport);
        }
    }

    public static ZcGiDrawable* Captured
    {
        get { return (ZcGiDrawable*)s_captured; }
    }

    /// <summary>
    /// The transient that had the input is told it lost it, and the new one that it has it.
    /// </summary>
    public static void SetCaptured(ZcMgTransient* transient)
    {
        if (transient == s_captured)
        {
            return;
        }
        ZcMgTransient* previous = s_captured;
        s_captured = transient;
        if (previous != null)
        {
            previous->Host.Owner.OnCaptureReleased(EventArgs.Empty);
        }
        if (transient != null)
        {
            transient->Host.Owner.OnCaptured(EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gives the point to the captured transient; false when it consumed the input or asked for
    /// the point again. A new point it set replaces the input's computed point.
    /// </summary>
    public static bool Input(HostInputPoint input)
    {
        if (s_captured == null)
        {
            return true;
        }
        Transient transient = s_captured->Host.Owner;
        double x;
        double y;
        HostViewport.ToScreen(input.ComputedPoint, out x, out y);
        DeviceInputEventArgs device = new DeviceInputEventArgs(0, WM_LBUTTONDOWN, MK_LBUTTON, ((int)y << 16) | ((int)x & 0xFFFF));
        transient.OnDeviceInput(device);
        if (device.Handled)
        {
            return false;
        }
        HostInputPointFilterResult result = new HostInputPointFilterResult();
        result.NewPoint = input.ComputedPoint;
        try
        {
            PointInputEventArgs e = new PointInputEventArgs(0, input.Native, result.Native);
            transient.OnPointInput(e);
            if (e.Handled || result.Retry)
            {
                return false;
            }
            if (result.HasNewPoint)
            {
                input.ComputedPoint = result.NewPoint;
            }
            return true;
        }
        finally
        {
            result.Free();
        }
    }
}

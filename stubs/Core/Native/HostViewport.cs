// Stand-in for the host CAD's drawing window: one model-space viewport that fills a screen area of
// Width x Height pixels at (Left, Top) and shows ViewHeight drawing units around ViewCenter, with y
// up in the drawing and down on the screen.
using EvnoTec.ZaldeLix.Geometry;

internal static class HostViewport
{
    public static int Number = 2;
    public static double Left = 0.0;
    public static double Top = 0.0;
    public static double Width = 1024.0;
    public static double Height = 768.0;
    public static Point2d ViewCenter = new Point2d(0.0, 0.0);
    public static double ViewHeight = 768.0;

    public static bool Contains(double x, double y)
    {
        return x >= Left && x < Left + Width && y >= Top && y < Top + Height;
    }

    private static double UnitsPerPixel
    {
        get { return ViewHeight / Height; }
    }

    public static Point3d ToWorld(double x, double y)
    {
        return new Point3d(ViewCenter.X + (x - Left - Width / 2.0) * UnitsPerPixel,
                           ViewCenter.Y - (y - Top - Height / 2.0) * UnitsPerPixel,
                           0.0);
    }

    /// <summary>
    /// The view looks down the Z axis, so the point's Z does not move it on the screen.
    /// </summary>
    public static void ToScreen(Point3d point, out double x, out double y)
    {
        x = Left + Width / 2.0 + (point.X - ViewCenter.X) / UnitsPerPixel;
        y = Top + Height / 2.0 - (point.Y - ViewCenter.Y) / UnitsPerPixel;
    }
}

// Stand-in for the host CAD's picking and selection geometry: an entity is seen as line segments,
// circles and areas (a text's box) in the XY plane, as the plan view shows it. A point picks what
// lies within the aperture of it (or inside an area); a window or polygon holds what lies wholly
// inside it and crosses what it touches; a fence crosses what it intersects.
using System;
using System.Collections.Generic;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.Geometry;

internal sealed class HostCurve
{
    private const int PolygonSides = 72;

    private HostCurve()
    {
    }

    public bool IsCircle { get; private set; }
    public bool IsArea { get; private set; }
    public Point3d Start { get; private set; }
    public Point3d End { get; private set; }
    public Point3d Center { get; private set; }
    public double Radius { get; private set; }
    public Point3d[] Corners { get; private set; }

    public static HostCurve Segment(Point3d start, Point3d end)
    {
        return new HostCurve { Start = start, End = end };
    }

    public static HostCurve Circle(Point3d center, double radius)
    {
        return new HostCurve { IsCircle = true, Center = center, Radius = radius };
    }

    /// <summary>
    /// A closed polygon whose inside picks as well as its edges.
    /// </summary>
    public static HostCurve Area(Point3d[] corners)
    {
        return new HostCurve { IsArea = true, Corners = corners };
    }

    /// <summary>
    /// Adds the curve, transformed, to the list. A circle stays a circle under a transform that
    /// scales X and Y alike, else it becomes a polygon.
    /// </summary>
    public void AddTransformed(List<HostCurve> curves, Matrix3d m)
    {
        if (IsArea)
        {
            Point3d[] corners = new Point3d[Corners.Length];
            for (int i = 0; i < corners.Length; i++)
            {
                corners[i] = m * Corners[i];
            }
            curves.Add(Area(corners));
        }
        else if (IsCircle)
        {
            double sx = Math.Sqrt(m[0, 0] * m[0, 0] + m[1, 0] * m[1, 0]);
            double sy = Math.Sqrt(m[0, 1] * m[0, 1] + m[1, 1] * m[1, 1]);
            double dot = m[0, 0] * m[0, 1] + m[1, 0] * m[1, 1];
            if (Math.Abs(sx - sy) <= 1e-12 * Math.Max(sx, 1.0) && Math.Abs(dot) <= 1e-12 * Math.Max(sx * sy, 1.0))
            {
                curves.Add(Circle(m * Center, Radius * sx));
            }
            else
            {
                Point3d previous = m * new Point3d(Center.X + Radius, Center.Y, Center.Z);
                for (int i = 1; i <= PolygonSides; i++)
                {
                    double a = 2.0 * Math.PI * i / PolygonSides;
                    Point3d next = m * new Point3d(Center.X + Radius * Math.Cos(a), Center.Y + Radius * Math.Sin(a), Center.Z);
                    curves.Add(Segment(previous, next));
                    previous = next;
                }
            }
        }
        else
        {
            curves.Add(Segment(m * Start, m * End));
        }
    }

    public static Extents3d Extents(List<HostCurve> curves)
    {
        bool first = true;
        Extents3d extents = new Extents3d();
        foreach (HostCurve curve in curves)
        {
            foreach (Point3d p in curve.BoxPoints())
            {
                if (first)
                {
                    extents = new Extents3d(p, p);
                    first = false;
                }
                else
                {
                    extents.AddPoint(p);
                }
            }
        }
        return extents;
    }

    private IEnumerable<Point3d> BoxPoints()
    {
        if (IsArea)
        {
            return Corners;
        }
        if (IsCircle)
        {
            return new Point3d[] { new Point3d(Center.X - Radius, Center.Y - Radius, Center.Z), new Point3d(Center.X + Radius, Center.Y + Radius, Center.Z) };
        }
        return new Point3d[] { Start, End };
    }

    private IEnumerable<KeyValuePair<Point3d, Point3d>> Edges()
    {
        if (IsArea)
        {
            for (int i = 0; i < Corners.Length; i++)
            {
                yield return new KeyValuePair<Point3d, Point3d>(Corners[i], Corners[(i + 1) % Corners.Length]);
            }
        }
        else if (!IsCircle)
        {
            yield return new KeyValuePair<Point3d, Point3d>(Start, End);
        }
    }

    /// <summary>
    /// The distance in the XY plane from the point to the curve; 0 inside an area.
    /// </summary>
    public double DistanceTo(Point3d p)
    {
        if (IsCircle)
        {
            return Math.Abs(Distance(p, Center) - Radius);
        }
        if (IsArea && InPolygon(p, Corners))
        {
            return 0.0;
        }
        double best = double.MaxValue;
        foreach (KeyValuePair<Point3d, Point3d> edge in Edges())
        {
            best = Math.Min(best, SegmentDistance(p, edge.Key, edge.Value));
        }
        return best;
    }

    /// <summary>
    /// Wholly inside the closed polygon.
    /// </summary>
    public bool IsInside(Point3d[] polygon)
    {
        if (IsCircle)
        {
            if (!InPolygon(Center, polygon))
            {
                return false;
            }
            for (int i = 0; i < polygon.Length; i++)
            {
                if (SegmentDistance(Center, polygon[i], polygon[(i + 1) % polygon.Length]) < Radius)
                {
                    return false;
                }
            }
            return true;
        }
        foreach (KeyValuePair<Point3d, Point3d> edge in Edges())
        {
            if (!InPolygon(edge.Key, polygon) || !InPolygon(edge.Value, polygon))
            {
                return false;
            }
            List<Point3d> crossings = new List<Point3d>();
            for (int i = 0; i < polygon.Length; i++)
            {
                SegmentIntersections(edge.Key, edge.Value, polygon[i], polygon[(i + 1) % polygon.Length], crossings);
            }
            foreach (Point3d crossing in crossings)
            {
                if (!crossing.IsEqualTo(edge.Key) && !crossing.IsEqualTo(edge.Value))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Adds where the curve meets the segment from a to b.
    /// </summary>
    public void Intersections(Point3d a, Point3d b, List<Point3d> points)
    {
        if (IsCircle)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            double fx = a.X - Center.X;
            double fy = a.Y - Center.Y;
            double qa = dx * dx + dy * dy;
            double qb = 2.0 * (fx * dx + fy * dy);
            double qc = fx * fx + fy * fy - Radius * Radius;
            double discriminant = qb * qb - 4.0 * qa * qc;
            if (qa == 0.0 || discriminant < 0.0)
            {
                return;
            }
            double root = Math.Sqrt(discriminant);
            foreach (double t in discriminant == 0.0 ? new double[] { -qb / (2.0 * qa) } : new double[] { (-qb - root) / (2.0 * qa), (-qb + root) / (2.0 * qa) })
            {
                if (t >= 0.0 && t <= 1.0)
                {
                    points.Add(new Point3d(a.X + t * dx, a.Y + t * dy, a.Z + t * (b.Z - a.Z)));
                }
            }
            return;
        }
        foreach (KeyValuePair<Point3d, Point3d> edge in Edges())
        {
            SegmentIntersections(a, b, edge.Key, edge.Value, points);
        }
    }

    /// <summary>
    /// Inside the polygon, or meeting one of its edges.
    /// </summary>
    public bool Crosses(Point3d[] polygon)
    {
        if (IsInside(polygon))
        {
            return true;
        }
        List<Point3d> points = new List<Point3d>();
        for (int i = 0; i < polygon.Length && points.Count == 0; i++)
        {
            Intersections(polygon[i], polygon[(i + 1) % polygon.Length], points);
        }
        if (points.Count > 0)
        {
            return true;
        }
        foreach (Point3d corner in BoxPoints())
        {
            if (!IsCircle && InPolygon(corner, polygon))
            {
                return true;
            }
        }
        return false;
    }

    #region plane geometry
    public static double Distance(Point3d a, Point3d b)
    {
        return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
    }

    public static double SegmentDistance(Point3d p, Point3d a, Point3d b)
    {
        double dx = b.X - a.X;
        double dy = b.Y - a.Y;
        double length = dx * dx + dy * dy;
        double t = length == 0.0 ? 0.0 : Math.Max(0.0, Math.Min(1.0, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / length));
        return Distance(p, new Point3d(a.X + t * dx, a.Y + t * dy, 0.0));
    }

    /// <summary>
    /// Inside or on the boundary of the closed polygon.
    /// </summary>
    public static bool InPolygon(Point3d point, Point3d[] polygon)
    {
        for (int i = 0; i < polygon.Length; i++)
        {
            if (SegmentDistance(point, polygon[i], polygon[(i + 1) % polygon.Length]) <= Tolerance.Global.EqualPoint)
            {
                return true;
            }
        }
        bool inside = false;
        for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
        {
            if ((polygon[i].Y > point.Y) != (polygon[j].Y > point.Y) &&
                point.X < (polygon[j].X - polygon[i].X) * (point.Y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) + polygon[i].X)
            {
                inside = !inside;
            }
        }
        return inside;
    }

    /// <summary>
    /// Adds where the segments meet (for overlapping collinear segments, the ends of the overlap),
    /// with the Z of the first segment.
    /// </summary>
    public static void SegmentIntersections(Point3d a, Point3d b, Point3d c, Point3d d, List<Point3d> points)
    {
        double rx = b.X - a.X, ry = b.Y - a.Y;
        double sx = d.X - c.X, sy = d.Y - c.Y;
        double denominator = rx * sy - ry * sx;
        double qx = c.X - a.X, qy = c.Y - a.Y;
        double eps = 1e-12;
        if (Math.Abs(denominator) <= eps * Math.Max(1.0, Math.Sqrt((rx * rx + ry * ry) * (sx * sx + sy * sy))))
        {
            if (Math.Abs(qx * ry - qy * rx) > eps * Math.Max(1.0, Math.Sqrt(rx * rx + ry * ry)))
            {
                return;
            }
            foreach (Point3d p in new Point3d[] { c, d, a, b })
            {
                if (SegmentDistance(p, a, b) <= Tolerance.Global.EqualPoint && SegmentDistance(p, c, d) <= Tolerance.Global.EqualPoint && !points.Exists(x => x.IsEqualTo(p)))
                {
                    points.Add(p);
                }
            }
            return;
        }
        double t = (qx * sy - qy * sx) / denominator;
        double u = (qx * ry - qy * rx) / denominator;
        if (t >= -eps && t <= 1.0 + eps && u >= -eps && u <= 1.0 + eps)
        {
            t = Math.Max(0.0, Math.Min(1.0, t));
            points.Add(new Point3d(a.X + t * rx, a.Y + t * ry, a.Z + t * (b.Z - a.Z)));
        }
    }
    #endregion
}

/*
 * A value type that holds a page size and the lower-left and upper-right corners of its printable
 * area, all as 2D points. Equality compares the three points one by one within a tolerance, and
 * the operators use the global tolerance. ToString prints the three points in that order.
 */
using System;
using EvnoTec.ZaldeLix.Geometry;

namespace EvnoTec.ZaldeLix.PlottingServices
{
    public struct MediaBounds
    {
        public MediaBounds
        (
            Point2d pageSize, Point2d lowerLeftPrintableArea, Point2d upperRightPrintableArea
        )
        { m_PpageSize = pageSize; m_PlowerLeftPrintableArea = lowerLeftPrintableArea; m_PupperRightPrintableArea = upperRightPrintableArea; }

        public Point2d PageSize { get { return m_PpageSize; } set { m_PpageSize = value; } }
        public Point2d LowerLeftPrintableArea { get { return m_PlowerLeftPrintableArea; } set { m_PlowerLeftPrintableArea = value; } }
        public Point2d UpperRightPrintableArea { get { return m_PupperRightPrintableArea; } set { m_PupperRightPrintableArea = value; } }

        /// <summary>
        /// Formats as "(page,lowerLeft,upperRight)", with the given provider passed to
        /// string.Format.
        /// </summary>
        public string ToString(IFormatProvider provider)
        { return string.Format(provider, "({0},{1},{2})", new object[] { m_PpageSize, m_PlowerLeftPrintableArea, m_PupperRightPrintableArea }); }
        /// <summary>
        /// A null provider makes string.Format use the current culture.
        /// </summary>
        public override string ToString()
        { return ToString((System.IFormatProvider)(null)); }

        /// <summary>
        /// True only when all three points match within the tolerance; the first mismatch ends the
        /// check.
        /// </summary>
        public bool IsEqualTo(MediaBounds a, Tolerance tolerance)
        { return (m_PpageSize.IsEqualTo(a.m_PpageSize, tolerance) && m_PlowerLeftPrintableArea.IsEqualTo(a.m_PlowerLeftPrintableArea, tolerance) && m_PupperRightPrintableArea.IsEqualTo(a.m_PupperRightPrintableArea, tolerance)); }
        /// <summary>
        /// Uses Tolerance.Global, the same tolerance as == and !=.
        /// </summary>
        public bool IsEqualTo(MediaBounds a)
        { Tolerance tolerance = Tolerance.Global; return IsEqualTo(a, tolerance); }

        public static bool operator !=(MediaBounds a, MediaBounds b)
        { Tolerance tolerance = Tolerance.Global; return !a.IsEqualTo(b, tolerance); }
        public static bool operator ==(MediaBounds a, MediaBounds b)
        { Tolerance tolerance = Tolerance.Global; return a.IsEqualTo(b, tolerance); }
        public override int GetHashCode()
        { return base.GetHashCode(); }

        private EvnoTec.ZaldeLix.Geometry.Point2d m_PpageSize;
        private EvnoTec.ZaldeLix.Geometry.Point2d m_PlowerLeftPrintableArea;
        private EvnoTec.ZaldeLix.Geometry.Point2d m_PupperRightPrintableArea;
    }
}

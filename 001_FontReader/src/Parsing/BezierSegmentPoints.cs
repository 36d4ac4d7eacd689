/*
 * Declares an internal static method taking a point list, a start point and a cubic Bézier
 * segment.
 */
using System.Collections.Generic;

using System.Windows;
using System.Windows.Media;
namespace FontReader.Parsing
{
    internal class BezierSegmentPoints
    {
        internal static void FlattenBezierSegment(IList<Point> points,Point startPoint,BezierSegment bezier)
        {
        }
    }
}

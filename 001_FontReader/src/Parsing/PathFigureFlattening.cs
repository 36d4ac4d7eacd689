/*
 * Converts one WPF PathFigure into a single PointCollection of outline vertices; GlyphParser calls
 * it for each figure of a glyph outline. A figure built only from line and polyline segments is
 * read directly, and any other figure is first flattened by WPF so its curves become straight
 * pieces. The result starts with the figure's start point, then lists each line end and every
 * polyline point in segment order.
 */
using System.Linq;

using System.Windows;
using System.Windows.Media;

namespace FontReader.Parsing
{
    class PathFigureFlattening
    {
        internal static PointCollection GetPathFigureFlattenedPoints(PathFigure pathFigure)
        {
            // A null figure gives null, which GlyphParser adds to its list as is.
            if (pathFigure == null)
            {
                return null;
            }

            // 3.5 is an absolute distance in outline units: a larger value gives fewer, coarser
            // points.
            PathFigure tempPathFigure = pathFigure.Segments.All(pathSegment => pathSegment is PolyLineSegment || pathSegment is LineSegment) ?
                                                     pathFigure : pathFigure.GetFlattenedPathFigure(3.5, ToleranceType.Absolute);
            PointCollection points = new PointCollection();
            Point curPoint = tempPathFigure.StartPoint;
            points.Add(curPoint);
            PathSegmentCollection segments = tempPathFigure.Segments;

            int segmentCount = segments.Count;

            for (int seg = 0; seg < segmentCount; seg++)
            {
                PathSegment segment = segments[seg];
                if (segment is LineSegment)
                {
                    LineSegment line = (LineSegment)segment;
                    curPoint = line.Point;
                    points.Add(curPoint);

                }
                else if (segment is PolyLineSegment)
                {
                    var polyLine = ((PolyLineSegment)segment).Points;
                    // Every polyline point is appended in order; an empty polyline adds nothing.
                    foreach (var line in polyLine)
                    {
                        points.Add(line);
                    }
                }
            }




            return points;
        }
    }
}

/*
 * Turns one glyph of a WPF GlyphTypeface into outline points, one PointCollection per figure of
 * the glyph's geometry. GetGlyphPathGeometryPoints asks the typeface for the outline at the given
 * sizes, converts it to a PathGeometry, and GetGlyphPoints hands each figure to
 * PathFigureFlattening. GetPathFigurePoints is a separate route that flattens with WPF's default
 * tolerance and sends arc segments to ArcSegmentPoints.
 */
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Media;
using FontReader.Parsing;

namespace FontReader
{
    public class GlyphParser 
    {
        public IEnumerable<PointCollection> GetGlyphPathGeometryPoints(GlyphTypeface glyphTypeface, ushort glyphIndex, double renderingEmSize, double hintingEmSize)
        {

            // A zero rendering size is replaced by 100 so the outline has a nonzero scale; other
            // values, negative ones included, pass through unchanged.
            if (renderingEmSize == 0)
                renderingEmSize = 100;

            // glyphTypeface must not be null here, since it is dereferenced directly.
            Geometry glyphGeom = glyphTypeface.GetGlyphOutline(glyphIndex, renderingEmSize, hintingEmSize);
            // GetOutlinedPathGeometry turns the outline into a PathGeometry whose Figures can be
            // walked one by one.
            return GetGlyphPoints(glyphGeom.GetOutlinedPathGeometry());
            
        }

        /// <summary>
        /// The result has one collection per figure, in figure order; a geometry with no figures
        /// gives an empty list.
        /// </summary>
        public IEnumerable<PointCollection> GetGlyphPoints(PathGeometry glyphGeom)
        {
            List<PointCollection> points = new List<PointCollection>();
                       
            PointCollection pointCollection;
            foreach (PathFigure pathFigure in glyphGeom.Figures)
            {
                pointCollection = PathFigureFlattening.GetPathFigureFlattenedPoints(pathFigure);
                points.Add(pointCollection);
            }

            return points;
        }

        private PointCollection GetArcPointColection(PathSegment pathSegment)
        {
            if (pathSegment.GetType().Name != "ArcSegment")
                return null;

            var arcSegment = (ArcSegment)pathSegment;
            return new PointCollection() { arcSegment.Point };
        }

        private PointCollection GetLinePointColection(PathSegment pathSegment)
        {
            if (pathSegment.GetType().Name != "LineSegment")
                return null;
            var lineSegment = (LineSegment)pathSegment;
            return new PointCollection() { lineSegment.Point };
        }

        private PointCollection GetBezierPointColection(PathSegment pathSegment)
        {
            if (pathSegment.GetType().Name != "BezierSegment")
                return null;
            var bezierSegment = (BezierSegment)pathSegment;
            return new PointCollection() { bezierSegment.Point1, bezierSegment.Point2, bezierSegment.Point3 };
        }


        private PointCollection GetPolyBezierPointColectionList(Point startPoint, PathSegment pathSegment)
        {
            if (pathSegment.GetType().Name != "PolyBezierSegment")
                return null;
            var polyBezierSegment = (PolyBezierSegment)pathSegment;

            return polyBezierSegment.Points;
        }

        private PointCollection GetPolyLinePointColectionList(Point startPoint, PathSegment pathSegment)
        {
            if (pathSegment.GetType().Name != "PolyLineSegment")
                return null;
            var polyLineSegment = (PolyLineSegment)pathSegment;
            return polyLineSegment.Points;
        }

        private PointCollection GetQuadraticBezierPointColectionList(Point startPoint, PathSegment pathSegment)
        {
            if (pathSegment.GetType().Name != "QuadraticBezierSegment")
                return null;
            var quadraticBezierSegment = (QuadraticBezierSegment)pathSegment;
            return new PointCollection() { startPoint, quadraticBezierSegment.Point1, quadraticBezierSegment.Point2 };
        }


        private PointCollection GetPolyQuadraticBezierPointColectionList(Point startPoint, PathSegment pathSegment)
        {
            if (pathSegment.GetType().Name != "PolyQuadraticBezierSegment")
                return null;

            var polyQuadraticBezierSegment = (PolyQuadraticBezierSegment)pathSegment;
            return polyQuadraticBezierSegment.Points;
        }

        /// <summary>
        /// A null figure gives null; otherwise the list starts with the figure's start point and
        /// then gets segment end points in segment order.
        /// </summary>
        internal IList<Point> GetPathFigurePoints(PathFigure pathFigure)
        {
            if (pathFigure == null)
            {
                return null;
            }

            List<Point> result = new List<Point>();

            // A figure made only of lines and polylines is used as is; any other figure is
            // replaced by WPF's flattened copy, which approximates its curves with straight
            // pieces.
            PathFigure thisPathFigure = pathFigure.Segments.All(pathSegment => pathSegment is PolyLineSegment || pathSegment is LineSegment) ? pathFigure : pathFigure.GetFlattenedPathFigure();

            Point curPoint = thisPathFigure.StartPoint;
            // lastPoint holds where the next arc begins, so ArcSegmentPoints can compute its
            // centre from the arc's two ends.
            Point lastPoint = curPoint;
            result.Add(curPoint);

            foreach (var segment in thisPathFigure.Segments)
            {
                if (segment is LineSegment)
                {
                    LineSegment line = (LineSegment)segment;
                    lastPoint = line.Point;
                    result.Add(lastPoint);
                }
                else if (segment is PolyLineSegment)
                {
                    var polyLine = ((PolyLineSegment)segment).Points;

                    int i = 0;
                    for (; i < polyLine.Count; i++)
                    {
                        result.Add(polyLine[i]);
                    }

                    // After the loop i equals the point count, so an empty polyline leaves
                    // lastPoint unchanged instead of reading index -1.
                    if (i > 0)
                        lastPoint = polyLine[i - 1];
                }
                else if (segment is ArcSegment)
                {
                    ArcSegment arc = (ArcSegment)segment;

                    // The arc's points are appended straight into result, starting from the
                    // sampled point at lastPoint and ending at arc.Point.
                    ArcSegmentPoints.FlattenArcSegment(result, lastPoint, arc);
                }
                else if (segment is BezierSegment)
                {
                    continue;
                }
                else if (segment is PolyBezierSegment)
                {
                    continue;
                }
                else if (segment is QuadraticBezierSegment)
                {
                    continue;
                }
                else if (segment is PolyQuadraticBezierSegment)
                {

                }
            }

            return result;
        }
    }
}

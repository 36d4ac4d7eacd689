/*
 * Turns each closed polygon into a zigzag stitch path. Each edge is sampled at a fixed pitch, and
 * the middle samples become pairs of points offset half the zigzag width to opposite sides. The
 * corners between edges are rounded by Bezier curves that are zigzagged the same way. Apply first
 * drops vertices that sit too close to their predecessor, then walks the edges in order, ending
 * with the closing edge back to the first vertex. GetZigzagified hands back the first two and last
 * two samples of each edge, and AddTurn uses them as control points for the corner curve. Curves
 * are sampled by drawCasteljau, which parks the control points in a field shared with the
 * recursive evaluator, so one instance must not build two turns at the same time.
 */
using ContourLibrary.Data;
using ContourLibrary.Extension;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using Coord.CommonType;

namespace ContourLibrary.Plugin {
    /// <summary>
    /// Keeps no state between calls except _casteljauPoints, which drawCasteljau sets and clears
    /// around each curve it samples.
    /// </summary>
    public class ZigZagger : ICoordPlugin {
        /// <summary>
        /// Number of equal parts a line is cut into when fewer than 6 pitch-length steps fit on it;
        /// see GetPointsOnLine.
        /// </summary>
        private const int ShortLineIterceptsCount = 7;
        /// <summary>
        /// For a square A, B, C, D the output runs: edge AB, turn AB to BC, edge BC, turn, edge CD,
        /// turn, edge DA, then a turn from DA back into AB. The result is a closed loop whose first
        /// points are the zigzag of AB.
        /// </summary>
        public IEnumerable<IEnumerable<DoubleVertice>> Apply(IEnumerable<IEnumerable<DoubleVertice>> shapes, double pitch, double zigzagWidth) {
            List<List<DoubleVertice>> result = new List<List<DoubleVertice>>();
            // Bezier parameter step for every corner: 0.125 gives 9 curve samples, hence 8 chords
            // and 16 zigzag points per turn.
            const double t = 0.125;
            foreach(var shape in shapes) {
                // The threshold of 10 is fixed and does not scale with pitch; see
                // RemoveSmallIntercepts for which vertices survive.
                var vertices = RemoveSmallIntercepts(shape.ToList(), 10).ToList();
                // Shapes left with two or fewer vertices are skipped and add no list to the
                // result.
                if(!(vertices.Count > 2)) continue;
                
                var count = vertices.Count;
                DoubleVertice v0 = vertices[0];
                var zigzagified = new List<DoubleVertice>();

                List<DoubleVertice> firstTwo, lastTwo;

                // The first edge is emitted without a leading turn. Its start samples are kept in
                // firstEdgeStartPoints for the closing turn, and its end samples seed
                // prevZigzagifiedLastPts.
                List<DoubleVertice>
                    first = GetZigzagified(v0, vertices[1], pitch, zigzagWidth,
                        out firstTwo, out lastTwo),
                    prevZigzagifiedLastPts = lastTwo,
                    firstEdgeStartPoints = firstTwo;
                DoubleVertice prevEnd = vertices[1];
                zigzagified.AddRange(first);

                List<DoubleVertice> edgePoints = new List<DoubleVertice>();
                // Handles the edges from vertex i - 1 to vertex i for i = 2 .. count - 1. Each
                // edge is preceded by a turn built from the previous edge's last samples and this
                // edge's first samples.
                for(int i = 2; i < count; i++) {
                    DoubleVertice vertex = vertices[i];
                    edgePoints = GetZigzagified(prevEnd, vertex, pitch, zigzagWidth, out var startPts, out var lastPts);
                    // When either side has no samples, as with a degenerate edge, AddTurn adds
                    // nothing.
                    AddTurn(prevZigzagifiedLastPts, startPts, zigzagified, zigzagWidth, t);

                    // A count of 1 comes only from GetZigzagified's same-instance case, where
                    // start and end are one object.
                    if (edgePoints.Count== 1)
                    {
                        // A degenerate edge has no points of its own: the turn runs from the
                        // previous edge's last points into the vertex, where the next turn starts.
                        zigzagified.AddRange(GetZigzagifiedTurn(new List<DoubleVertice>
                        {
                            prevZigzagifiedLastPts[0],
                            prevZigzagifiedLastPts[1],
                            edgePoints[0]
                        }, zigzagWidth, t));
                        // Storing the single vertex makes the next AddTurn take its two-point
                        // branch: a straight zigzag from the vertex to the next edge's first
                        // sample.
                        lastPts = edgePoints;
                    }
                    else
                        zigzagified.AddRange(edgePoints);
                    // An edge whose endpoints share a position returns empty lastPts, so the
                    // following turn is skipped and that edge's raw start and end points are the
                    // only link.
                    prevZigzagifiedLastPts = lastPts;
                    
                    prevEnd = vertex;
                }

                // Closing edge, from the last kept vertex back to v0.
                edgePoints = GetZigzagified(prevEnd, v0, pitch, zigzagWidth, out var endPts, out var endLastPts);
                AddTurn(prevZigzagifiedLastPts, endPts, zigzagified, zigzagWidth, t);
                prevZigzagifiedLastPts = endLastPts;
                zigzagified.AddRange(edgePoints);
                // The final turn leads into the first edge's start samples, so the output ends
                // next to where its first zigzag begins.
                AddTurn(prevZigzagifiedLastPts, firstEdgeStartPoints, zigzagified, zigzagWidth, t);
                result.Add(zigzagified);
            }
            return result;
        }

        /// <summary>
        /// With two points on each side, the turn is a cubic Bezier from prev[0], through the
        /// controls prev[1] and firstTwo[0], to firstTwo[1], so it never touches the vertex itself.
        /// With only one point on either side, it falls back to a straight segment between the
        /// first points. With an empty side, nothing is added.
        /// </summary>
        private void AddTurn(List<DoubleVertice> prevZigzagifiedLastPoints, List<DoubleVertice> firstTwo,  List<DoubleVertice> zigzagified, double zigzagWidth, double t) {
            if(prevZigzagifiedLastPoints.Count > 1 && firstTwo.Count > 1)
                zigzagified.AddRange(GetZigzagifiedTurn(new List<DoubleVertice>()
                    {prevZigzagifiedLastPoints[0], prevZigzagifiedLastPoints[1], firstTwo[0], firstTwo[1]}, zigzagWidth,
                    t));
            
            else if(prevZigzagifiedLastPoints.Count > 0 && firstTwo.Count > 0)
                zigzagified.AddRange(
                    GetZigzagifiedTurn(new List<DoubleVertice>() {prevZigzagifiedLastPoints[0], firstTwo[0]},
                        zigzagWidth, t));
        }

        /// <summary>
        /// Inserts, between each pair of consecutive points, the apex of an equilateral triangle on
        /// that segment, so n points become 2n - 1. The apex is the midpoint plus sqrt(3)/2 times
        /// the segment vector rotated to (dy, -dx). For (0,0) to (2,0) this gives (1, -1.732), and
        /// all three sides have length 2.
        /// </summary>
        private List<DoubleVertice> AddZigZag(List<DoubleVertice> vertices) {
            List<DoubleVertice> zigzagified = new List<DoubleVertice>();
            double halfSqrtThree = Math.Sqrt(0.75);
            for(int i = 0; i < vertices.Count; i++) {
                double x0 = vertices[i].X,
                    y0 = vertices[i].Y;
                if(i == 0) {
                    zigzagified.Add(new DoubleVertice {X = x0, Y = y0});
                    continue; // first iteration just adds start
                }

                double lx = vertices[i - 1].X, ly = vertices[i - 1].Y;
                double mdx = (lx + x0) / 2, mdy = (ly + y0) / 2;
                mdx += halfSqrtThree * (y0 - ly);
                mdy -= halfSqrtThree * (x0 - lx);
                zigzagified.Add(new DoubleVertice {X = mdx, Y = mdy});
                zigzagified.Add(new DoubleVertice {X = x0, Y = y0});
            }
            return zigzagified;
        }

        /// <summary>
        /// Scales the start-to-end vector by q = |distance| / l, so the result points from start
        /// toward end with length |distance|. For example, (0,0) to (3,4) with distance 10 gives q
        /// = 2 and the vector (6, 8). The points must not coincide, since l is the divisor.
        /// </summary>
        private DoubleVertice GetDeltaVectorOfLength(double x1, double y1, double x2, double y2, double distance) {
            double dY = (y2 - y1);
            double dX = (x2 - x1);
            double l = Math.Sqrt(dX * dX + dY * dY);
            double q = Math.Sqrt(distance * distance / (l * l));
            return new DoubleVertice {X = dX * q, Y = dY * q};
        }

        private DoubleVertice GetDistancedPointByDeltaVector(DoubleVertice initialPoint, DoubleVertice deltaForDistance)
        {
            return new DoubleVertice() { X = initialPoint.X + deltaForDistance.X, Y = initialPoint.Y + deltaForDistance.Y };
        }

        /// <summary>
        /// Point reached by moving distance units from startPoint toward endPoint; it lies past
        /// endPoint when distance exceeds their separation.
        /// </summary>
        internal DoubleVertice GetDistancedPoint(DoubleVertice startPoint, DoubleVertice endPoint, double distance)
        {
            DoubleVertice deltaVectorForDistance = GetDeltaVectorOfLength(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, distance);
            
            return GetDistancedPointByDeltaVector(startPoint, deltaVectorForDistance);
        }

        private double GetDistance(DoubleVertice point1, DoubleVertice point2) {
            var dx = point1.X - point2.X;
            var dy = point1.Y - point2.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
        /// <summary>
        /// Returns the midpoint of point0 and point1 moved distance units along a perpendicular,
        /// and opposite picks the other side. Example: (20,0) to (25,0) with distance 12.5 and
        /// opposite false takes the deltaY == 0 branch with x0 &lt; x1, so dy = -12.5 and the
        /// result is (22.5, -12.5).
        /// </summary>
        internal DoubleVertice GetMediPerpendicularPoint(DoubleVertice point0, DoubleVertice point1, double distance,
            bool opposite) {
            double x1 = point1.X,
                y1 = point1.Y,
                x0 = point0.X,
                y0 = point0.Y;

            double dx, dy;
            double ret_dx = 0, ret_dy = 0;
            double mx = (x0 + x1) / 2,
                my = (y0 + y1) / 2;
            double deltaX = x1 - x0;
            double deltaY = y1 - y0;
            // Diagonal case: the sqrt(3)/2 factor cancels when (a, b) is normalised, so nx and ny
            // are just the magnitudes of the unit perpendicular. Their signs are then set from the
            // quadrant of the direction.
            if (deltaX != 0 && deltaY != 0)
            {
                double halfSqrtThree = Math.Sqrt(0.75);
                double a = halfSqrtThree * (y1 - y0);
                double b = -halfSqrtThree * (x1 - x0);
                double length = Math.Sqrt(a * a + b * b);
                double nx = Math.Abs(a / length);
                double ny = Math.Abs(b / length);
                dx = Math.Abs(nx * distance);
                dy = Math.Abs(ny * distance);

                // Only the four strict quadrants can occur here because both deltas are nonzero,
                // so the final else is the case x1 < x0, y1 > y0.
                LineDirection lineDirection;
                if (x1 > x0 && y1 > y0) lineDirection = LineDirection.UpRight;
                else if (x1 < x0 && y1 < y0) lineDirection = LineDirection.DownLeft;
                else if (x1 > x0 && y1 < y0) lineDirection = LineDirection.DownRight;
                else lineDirection = LineDirection.UpLeft;

                // In each quadrant, opposite yields exactly the negation of the offset that is
                // used when opposite is false.
                switch (lineDirection) {
                    case LineDirection.UpRight:
                        if (opposite) {
                            dy = -dy;
                        }
                        else {
                            dx = -dx;
                        }
                        break;
                    case LineDirection.DownRight:
                        if (opposite) {
                            dy = dy * (-1);
                            dx = dx * (-1);
                        }
                        break;
                    case LineDirection.DownLeft:
                        if (opposite) {
                            dx = -dx;
                        }
                        else {
                            dy = -dy;
                        }
                        break;
                    case LineDirection.UpLeft:
                        if (!opposite) {
                            dy = -dy;
                            dx = -dx;
                        }
                        break;
                }

                ret_dx = dx;
                ret_dy = dy;
            }
            else if(deltaX == 0) {
                dy = 0;
                if (y0 < y1) {
                    dx = distance * (opposite ? -1 : 1);
                } else {
                    dx = distance * (opposite ? 1 : -1);
                }
                ret_dx = dx;
                ret_dy = dy;
            }
            else if(deltaY == 0) {
                dx = 0;
                if (x0 < x1) {
                    dy = distance * (opposite ? 1 : -1);
                } else {
                    dy = distance * (opposite ? -1 : 1);
                }
                ret_dx = dx;
                ret_dy = dy;
            }

            return new DoubleVertice {X = mx + ret_dx, Y = my + ret_dy};
        }

        /// <summary>
        /// Slope of the line through (lx, ly) and (x, y); for a vertical line the double division
        /// yields infinity or NaN.
        /// </summary>
        private double GetKCoefficient(double x, double y, double lx, double ly) {
            return (y - ly) / (x - lx);
        }

        /// <summary>
        /// Slope of a line perpendicular to one of slope k.
        /// </summary>
        private double GetPerpendicularCoefficient(double k) {
            return -(1 / k);
        }
        private double GetPerpendicularKCoefficient(double x, double y, double lx, double ly) {
            return -1 / ((y - ly) / (x - lx));
        }
        /// <summary>
        /// Scales vertex to unit length while keeping its direction.
        /// </summary>
        private DoubleVertice GetNormalVector(DoubleVertice vertex) {
            double x = vertex.X, y = vertex.Y;
            double len = Math.Sqrt(x * x + y * y);
            return new DoubleVertice {X = x / len, Y = y / len};
        }

        private double GetYByX(double pk, double x) {
            return pk * x;
        }

        /// <summary>
        /// Returns the first point and the second reflected through it: (1,1), (3,2) gives (1,1),
        /// (-1,0).
        /// </summary>
        private List<DoubleVertice> GetOpposite(List<DoubleVertice> perpendicular) {
            List<DoubleVertice> opposite = new List<DoubleVertice>();
            double ax = perpendicular[0].X, ay = perpendicular[0].Y;
            double dx = perpendicular[1].X - ax, dy = perpendicular[1].Y - ay;
            opposite.Add(new DoubleVertice {X = ax, Y = ay});
            opposite.Add(new DoubleVertice {X = ax - dx, Y = ay - dy});
            return opposite;
        }

        private DoubleVertice GetDeltaVector(DoubleVertice point0, DoubleVertice point1) {
            return new DoubleVertice {X = point1.X - point0.X, Y = point1.Y - point0.Y};
        }

        private List<DoubleVertice> GetPointsShifted(IEnumerable<DoubleVertice> points,
            DoubleVertice shiftVector) {
            return points.Select(doubleVertex => new DoubleVertice {
                X = doubleVertex.X + shiftVector.X,
                Y = doubleVertex.Y + shiftVector.Y
            }).ToList();
        }

        /// <summary>
        /// Interleaves the first n items of the two lists as left, right, left, right; both lists
        /// must hold at least n items.
        /// </summary>
        private void AddPairedNPoint(List<DoubleVertice> target, List<DoubleVertice> leftSeq,
            List<DoubleVertice> rightSeq, int n) {
            for(int i = 0; i < n; i++) {
                target.Add(leftSeq[i]);
                target.Add(rightSeq[i]);
            }
        }

        /// <summary>
        /// Turns each of the first n source points into two stitch points, point + leftOffset then
        /// point + rightOffset, so n samples yield 2n points.
        /// </summary>
        private List<DoubleVertice> AddPairedNPoint(List<DoubleVertice> source, DoubleVertice leftOffset,
            DoubleVertice rightOffset, int n) {
            List<DoubleVertice> pairedNPoint = new List<DoubleVertice>();
            var ldX = leftOffset.X; var ldY = leftOffset.Y;
            var lrX = rightOffset.X; var lrY = rightOffset.Y;
            for(int i = 0; i < n; i++) {
                DoubleVertice vertex = source[i];
                double x = vertex.X, y = vertex.Y;
                pairedNPoint.Add(new DoubleVertice {X = x + ldX, Y = y + ldY});
                pairedNPoint.Add(new DoubleVertice {X = x + lrX, Y = y + lrY});
            }
            return pairedNPoint;
        }

        /// <summary>
        /// Zigzags the middle samples of one edge and passes its first two and last two samples out
        /// for the corner turns. One left/right offset pair, measured on the first half-step, is
        /// reused for every middle sample because the edge is straight. With width 25 on a
        /// horizontal edge sampled at (20,0), (30,0), ..., the offsets are (2.5,-12.5) and
        /// (7.5,12.5), so (20,0) yields (22.5,-12.5) and then (27.5,12.5).
        /// </summary>
        private List<DoubleVertice> GetZigzagified(DoubleVertice start, DoubleVertice end, double step,
            double zigzagwidth, out List<DoubleVertice> firstTwo, out List<DoubleVertice> lastTwo) {
            // When start and end are the same instance, the vertex is returned alone with no
            // samples, which Apply treats as a degenerate edge.
            if(ReferenceEquals(start, end))
            {
                firstTwo = new List<DoubleVertice>();
                lastTwo = new List<DoubleVertice>();
                return new List<DoubleVertice> {start};
            }
            // Each stitch sits half the width off the line, so opposite tips are zigzagwidth apart
            // across it.
            double distance = zigzagwidth / 2;
            var all = GetPointsOnLine(start, end, step);
            // Fewer than three lists means GetPointsOnLine found both step components zero, as
            // when start and end share a position. The raw endpoints come back with no samples, so
            // the turns on either side are skipped.
            if(all.Count < 3)
            {
                firstTwo = new List<DoubleVertice>();
                lastTwo = new List<DoubleVertice>();
                Trace.WriteLine(all.Count);
                return new List<DoubleVertice> {start, end};
            }
            // all[0] holds the samples one and two steps in from start, and all[2] the two just
            // short of end; neither list is zigzagged here.
            firstTwo = all[0];
            var zigzagified = all[1];
            lastTwo = all[2];
            var count = zigzagified.Count;
            DoubleVertice point0 = zigzagified[0], point1;
            var result = new List<DoubleVertice>();
            if (start.Equals(end)) return result;

            // An edge with fewer than two middle samples gets no zigzag, though its start and end
            // samples have already been handed out.
            if(zigzagified.Count < 2) return result;
            // point1 is half a step past point0, so leftStitch sits a quarter step along and
            // rightStitch three quarters of a step along, on opposite sides.
            point1 = GetMediPoint(point0, zigzagified[1]);
            var leftStitch = GetMediPerpendicularPoint(point0, point1, distance, false);
            var leftOffset = GetDeltaVector(point0, leftStitch);
            var rightStitch = GetMediPerpendicularPoint(point1, zigzagified[1], distance, true);
            var rightOffset = GetDeltaVector(point0, rightStitch);

            // count is the number of middle samples, so the edge contributes 2 * count points.
            result.AddRange(AddPairedNPoint(zigzagified, leftOffset, rightOffset, count));
            return result;
        }

        /// <summary>
        /// Single-chord form of the edge zigzag: one point a quarter of the way along and one three
        /// quarters along, offset zigzagwidth / 2 to opposite sides. Coincident endpoints give an
        /// empty list. Turns call this for each chord of the sampled Bezier.
        /// </summary>
        private IEnumerable<DoubleVertice> GetZigzaggedBetweenTwoPoint(DoubleVertice startPoint,
            DoubleVertice endPoint, double zigzagwidth) {
            double distance = zigzagwidth / 2; 
            List<DoubleVertice> doubleVerts = new List<DoubleVertice>(); //return result set
            if(startPoint.Equals(endPoint)) return doubleVerts;
            DoubleVertice mediumPoint = GetMediPoint(startPoint, endPoint);
            var leftStitch = GetMediPerpendicularPoint(startPoint, mediumPoint, distance, false);
            var leftOffset = GetDeltaVector(startPoint, leftStitch);

            doubleVerts.Add(new DoubleVertice
            {
                X = startPoint.X+leftOffset.X,
                Y = startPoint.Y+leftOffset.Y
            });
            DoubleVertice rightStitch = GetMediPerpendicularPoint(mediumPoint, endPoint, distance, true);
            var rightOffset = GetDeltaVector(startPoint, rightStitch);

            doubleVerts.Add(new DoubleVertice
            {
                X = startPoint.X + rightOffset.X,
                Y = startPoint.Y + rightOffset.Y
            });


            return doubleVerts;
        }

        /// <summary>
        /// تابع محاسبه نقاط ممیز بین دو نقطه در طول یک خطا
        /// </summary>
        /// <param name="start">نقطه آغاز/مبدا</param>
        /// <param name="end">نقطه پایان/مقصد</param>
        /// <param name="step">فاصله و یا نقطه ممیز بین نقاط</param>
        /// <returns>تمام نقاط ممیز را بر می گرداند</returns>
        private List<List<DoubleVertice>> GetPointsOnLine(DoubleVertice start, DoubleVertice end, double step) {
            // Returns either one list {start, end} when there is no step to take, or three lists:
            // two start samples, count - 4 middle samples and two end samples. All samples lie on
            // the segment, and start itself is never among them.
            List<List<DoubleVertice>> zigzagified = new List<List<DoubleVertice>>();

            // محاسبه تعدادی از نقاط ابتدایی تا انتهایی خط
            List<DoubleVertice>
                zigzagifiedStart = new List<DoubleVertice>(),
                zigzagifiedEnd = new List<DoubleVertice>(),
                zigzagifiedMid = new List<DoubleVertice>();

            double dy, dx;
            GetDxDy(start, end, out dx, out dy);
            double startY = start.Y, endY = end.Y;
            double
                startX = start.X,
                endX = end.X,
                deltaX, deltaY;

            bool isShortLine = false;
            double signedDx = 0, signedDy = 0;
            // len is truncated to a whole number before dividing, so count = floor(floor(length) /
            // step); a length of 69.9 with step 10 gives count 6.
            double len = (int) Math.Sqrt(dx * dx + dy * dy);
            int count = (int) Math.Sqrt(len * len / (step * step));
            // Fewer than 6 steps switches to exactly 7 equal parts. The deltas become |dx|/7 and
            // |dy|/7, and the samples sit at 1/7 to 6/7 of the edge.
            if(ShortLineIterceptsCount - 1 > count) {
                count = ShortLineIterceptsCount;
                isShortLine = true;
                deltaX = dx / ShortLineIterceptsCount;
                deltaY = dy / ShortLineIterceptsCount;
            } else {
                // Otherwise the step is a vector of length step along the edge. Only the
                // magnitudes are kept here; the signs are restored below.
                var vector = GetDeltaVectorOfLength(startX, startY, endX, endY, step);
                deltaX = Math.Abs(vector.X);
                deltaY = Math.Abs(vector.Y);
            }
            if(deltaY == 0 && deltaX == 0) {
                zigzagified.Add(new List<DoubleVertice> {start, end});
                return zigzagified;
            }
            // Both components are nonzero, so each sign follows the direction from start to end.
            if(deltaY != 0 && deltaX != 0) 
            {
                if (startX < endX && startY > endY) 
                {
                    signedDx = deltaX;
                    signedDy = -deltaY;
                } 
                else if (startX > endX && startY > endY) 
                {
                    signedDx = -deltaX;
                    signedDy = -deltaY;
                } else if (startX > endX && startY < endY) 
                {
                    signedDx = -deltaX;
                    signedDy = deltaY;
                } else 
                {
                    signedDx = deltaX;
                    signedDy = deltaY;
                }
            } 
            else 
            {
                // Axis-aligned edge: the one moving component equals step, or |d|/7 for a short
                // line.
                if (deltaY == 0) 
                {
                    signedDy = 0;
                    if (isShortLine) step = deltaX;
                    if (endX > startX)
                        signedDx = step;
                    else
                        signedDx = -step;
                } 
                else if (deltaX == 0) 
                {
                    signedDx = 0;
                    if (isShortLine) step = deltaY;
                    if (endY > startY)
                        signedDy = step;
                    else
                        signedDy = -step;
                }
            }
            double stepX = signedDx, stepY = signedDy;
            signedDx = 0;
            signedDy = 0;
            double x = startX, y = startY;
            int i;
            // Walks along the dominant axis and derives the other coordinate from the slope ratio,
            // so every sample stays on the line. Start samples are 1 and 2 steps in. The middle
            // loop begins again at 2 steps, repeating the second start sample, and runs count - 4
            // times up to count - 3. End samples are at count - 2 and count - 1. With length 100
            // and step 10: start 10, 20; middle 20 to 70; end 80, 90.
            if(deltaX >= deltaY && deltaX != 0) {
                double ratio = stepY / stepX;
                // zigzagified start
                for(i = 0; i < 2 && stepX != 0; i++) {
                    signedDx += stepX;
                    signedDy = signedDx * ratio;
                    x = startX + signedDx;
                    y = startY + signedDy;
                    zigzagifiedStart.Add(new DoubleVertice{X = x, Y = y});
                }
                //zigzagified  mid
                for(i = 4; i < count && stepX != 0; i++) {
                    x = startX + signedDx;
                    y = startY + signedDy;
                    zigzagifiedMid.Add(new DoubleVertice {X = x, Y = y});
                    signedDx += stepX;
                    signedDy = signedDx * ratio;
                }

                // zigzagified end
                for(i = 0; i < 2 && stepX != 0; i++) {
                    x = startX + signedDx;
                    y = startY + signedDy;
                    zigzagifiedEnd.Add(new DoubleVertice {X = x, Y = y});
                    signedDx += stepX;
                    signedDy = signedDx * ratio;
                }
            } 
            else if(deltaY != 0) 
            {
                double ratio = stepX / stepY;
                // zigzagified start
                for(i = 0; i < 2 && stepY != 0; i++) 
                {
                    signedDy += stepY;
                    signedDx = signedDy * ratio;
                    y = startY + signedDy;
                    x = startX + signedDx;
                    zigzagifiedStart.Add(new DoubleVertice {X = x, Y = y});
                }
                for(i = 4; i < count && stepY != 0; i++) {
                    y = startY + signedDy;
                    x = startX + signedDx;
                    zigzagifiedMid.Add(new DoubleVertice {X = x, Y = y});
                    signedDy += stepY;
                    signedDx = signedDy * ratio;
                }

                // zigzagified end
                for(i = 0; i < 2 && stepY != 0; i++) {
                    y = startY + signedDy;
                    x = startX + signedDx;
                    zigzagifiedEnd.Add(new DoubleVertice {X = x, Y = y});
                    signedDy += stepY;
                    signedDx = signedDy * ratio;
                }
            }

            zigzagified.Add(zigzagifiedStart);
            zigzagified.Add(zigzagifiedMid);
            zigzagified.Add(zigzagifiedEnd);
            if(zigzagifiedMid.Count == 0)
            {
                Trace.WriteLine(string.Format("{0} {1}",start,end));
            }
            return zigzagified;
        }

        /// <summary>
        /// Absolute coordinate differences only; the caller recovers direction by comparing
        /// coordinates.
        /// </summary>
        private void GetDxDy(DoubleVertice start, DoubleVertice end, out double dX, out double dY) {
            double startY = start.Y, endY = end.Y,
                startX = start.X,
                endX = end.X;
            dY = Math.Abs(endY - startY);
            dX = Math.Abs(endX - startX);
        }

        /// <summary>
        /// Keeps the first and last vertex, plus each interior vertex whose triangle with its input
        /// neighbours scores at least minSquare under GetTriangleSquare. Neighbours are taken from
        /// the input, not from the kept list, so each test is independent. Lists of 3 or fewer come
        /// back unchanged, and the list must not be empty.
        /// </summary>
        private IEnumerable<DoubleVertice> RemoveSmallTriangle(List<DoubleVertice> vertices, double minSquare) {
            DoubleVertice v0 = vertices[0];
            List<DoubleVertice> smallTriangended = new List<DoubleVertice> {v0};
            if(vertices.Count <= 3) return vertices;
            DoubleVertice v2 = null;
            for(int i = 1; i < vertices.Count - 1; i++) {
                v0 = vertices[i - 1];
                DoubleVertice v1 = vertices[i];
                v2 = vertices[i + 1];
                if(GetTriangleSquare(v0, v1, v2) >= minSquare) {
                    smallTriangended.Add(v1);
                } else {
                    DebugUtility.WriteLine($"RemovedSmallPath{v0},{v1},{v2}");
                }
            }
            smallTriangended.Add(v2);
            DebugUtility.WriteLine($"origionlSize{vertices.Count}, smallDescreased{smallTriangended.Count}");
            return smallTriangended;
        }

        /// <summary>
        /// Keeps the first vertex and every later vertex that lies at least minLength from the
        /// original vertex before it. The final vertex must also lie that far from the first, so
        /// a closing vertex that repeats the first is not copied. Lists of 3 or fewer come back
        /// unchanged, and the list must not be empty.
        /// </summary>
        private IEnumerable<DoubleVertice> RemoveSmallIntercepts(List<DoubleVertice> vertices, double minLength)
        {
            DoubleVertice v0 = vertices[0];
            List<DoubleVertice> smallIntercepted = new List<DoubleVertice> { v0 };
            if (vertices.Count <= 3) return vertices;
            for (int i = 1; i < vertices.Count; i++)
            {
                v0 = vertices[i - 1];
                DoubleVertice v1 = vertices[i];
                double lastX = v0.X, lastY = v0.Y;
                double thisX = v1.X, thisY = v1.Y;
                double dX = thisX - lastX;
                double dY = thisY - lastY;
                double distance = Math.Sqrt(dY * dY + dX * dX);
                if(distance >= minLength && (i < vertices.Count - 1 || GetDistance(v1, vertices[0]) >= minLength))
                {
                    smallIntercepted.Add(v1);
                }
                else
                {
                    DebugUtility.WriteLine($"RemovedSmallIntercept{v0},{v1}");
                }
            }
            DebugUtility.WriteLine($"origionlSize{vertices.Count}, smallDescreased{smallIntercepted.Count}");
            return smallIntercepted;
        }

        /// <summary>
        /// Half the base (vertex1 to vertex3) times the distance from vertex2 to the base's
        /// midpoint. This equals the area only when vertex2 lies on the perpendicular bisector of
        /// the base and is larger otherwise. For (0,0), (2,3), (4,0) it gives 4*3/2 = 6; for (0,0),
        /// (0,3), (4,0) it gives about 7.2, against an area of 6.
        /// </summary>
        private double GetTriangleSquare(DoubleVertice vertex1, DoubleVertice vertex2, DoubleVertice vertex3) {
            double x1 = vertex1.X, y1 = vertex1.Y;
            double x2 = vertex2.X, y2 = vertex2.Y;
            double x3 = vertex3.X, y3 = vertex3.Y;
            double dx1 = x3 - x1, dy1 = y3 - y1;
            double cx = x1+ dx1 / 2, cy = y1 + dy1 / 2;
            double hl = Math.Sqrt(dx1 * dx1 + dy1 * dy1);
            double dy2 = y2 - cy, dx2 = x2 - cx;
            double l2 = Math.Sqrt(dx2 * dx2+ dy2 * dy2);
            return (hl * l2) / 2;
        }

        private DoubleVertice GetMediPoint(DoubleVertice vertex1, DoubleVertice vertex2) {
            return new DoubleVertice {
                X = (vertex1.X + vertex2.X) / 2,
                Y = (vertex1.Y + vertex2.Y) / 2
            };
        }

        const double _t = 0.125;
        /// <summary>
        /// Control points of the curve being sampled; drawCasteljau sets and clears this field, and
        /// getCasteljauDoubleVertice reads it.
        /// </summary>
        private List<DoubleVertice> _casteljauPoints;
        
        /// <summary>
        /// Samples the curve, then zigzags each consecutive pair of samples into two points; with
        /// step 0.125, the 9 samples give 8 chords and 16 points. ToList hands drawCasteljau a
        /// fresh list, so the Clear it performs does not empty the caller's control-point list.
        /// </summary>
        private IEnumerable<DoubleVertice> GetZigzagifiedTurn(IEnumerable<DoubleVertice> vertices, double zigzagWidth, double step=0.2)
        {
            var points = drawCasteljau(vertices.ToList(), step);
            int count = points.Count;
            List<DoubleVertice> zigzagified = new List<DoubleVertice>();
            DoubleVertice vertArrow0 = points[0];
            for (int i = 1; i < count; i++)
            {
                var vertArrow1 = points[i];
                zigzagified.AddRange(GetZigzaggedBetweenTwoPoint(vertArrow0, vertArrow1, zigzagWidth));
                vertArrow0 = vertArrow1;
            }
            
            return zigzagified;
        }
        /// <summary>
        /// Get coefficents for each point
        /// </summary>
        /// <param name="n">How many points are</param>
        /// <param name="u">The mapped point of t value to t</param>
        /// <returns></returns>
        private IEnumerable<double> getAllBernstein(int n, double u)
        {

            double[] B = new double[n - 1];
            B[0] = 1;
            double u2 = 1 - u;
            for (int j = 1; j < n - 1; j++)
            {
                double saved = 0.0;
                for (int k = 0; k < j - 1; k++)
                {
                    var temp = B[k];
                    B[k] = saved + u2 * temp;
                    saved = u * temp;
                }
                B[j] = saved;
            }
            return B.AsEnumerable();

        }
        /// <summary>
        /// Uses a pitch of 10 and a zigzag width of 25.
        /// </summary>
        public IEnumerable<IEnumerable<DoubleVertice>> Apply(IEnumerable<IEnumerable<DoubleVertice>> shapes)
        {
            return Apply(shapes, 10, 25);
        }
        /// <summary>
        /// Converts WPF point collections with the library's enumeration extension, then runs the
        /// main overload.
        /// </summary>
        public IEnumerable<IEnumerable<DoubleVertice>> Apply(IEnumerable<PointCollection> geometryShapes, double step, double width)
        {
            var shapes = geometryShapes.GetDoubleVerticeEnumeration();
            return Apply(shapes, step, width);
        }
        /// <summary>
        /// Samples the Bezier curve defined by the control points in list at u = 0, step, 2*step,
        /// ... up to 1. With step 0.125, which is exact in binary, u reaches 1.0 exactly and 9
        /// points come back, both ends included. The control points are parked in the
        /// _casteljauPoints field for the recursive evaluator, so this method must not be re-entered
        /// while it is running.
        /// </summary>
        private List<DoubleVertice> drawCasteljau(List<DoubleVertice> list, double step)
        {
            _casteljauPoints = list;
            List<DoubleVertice> retPts = new List<DoubleVertice>();
            for (double u = 0; u <= 1.0; u += step)
            {
                DoubleVertice v = this.getCasteljauDoubleVertice(list.Count - 1, 0, u);
                retPts.Add(v);

            }
            // Clearing empties the list that was passed in, because the field holds that same
            // instance.
            _casteljauPoints.Clear();
            return retPts;
        }
        /// <summary>
        /// De Casteljau recursion: the level-r point at index i is (1 - t) * left + t * right,
        /// where left and right are the level-(r - 1) points at i and i + 1, bottoming out at the
        /// control points. Shared sub-points are recomputed, so level r makes 2^(r+1) - 1 calls,
        /// which is 15 for a cubic. For (0,0), (10,0) at t = 0.5 it returns (5,0).
        /// </summary>
        private DoubleVertice getCasteljauDoubleVertice(int r, int i, double t)
        {
            if (r == 0) return _casteljauPoints[i];
            DoubleVertice v1 = this.getCasteljauDoubleVertice(r - 1, i, t);
            DoubleVertice v2 = this.getCasteljauDoubleVertice(r - 1, i + 1, t);
            return new DoubleVertice
            {
                X = (1 - t) * v1.X + t * v2.X,
                Y = (1 - t) * v1.Y + t * v2.Y
            };
        }
    }
}

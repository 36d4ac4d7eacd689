/*
 * Approximates an elliptical arc with evenly spaced points appended to a caller's list;
 * GlyphParser.GetPathFigurePoints calls the ArcSegment overload, which unpacks the segment and
 * uses tolerance 1. The core overload maps the ellipse to a circle, finds the centre from the
 * chord and the large-arc and sweep flags, picks start and end angles, then samples evenly spaced
 * angles and maps each point back to the original space.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Media;

namespace FontReader.Parsing
{
    public class ArcSegmentPoints
    {
        /// <summary>
        /// Tolerance, in radians, for the test that decides which rule picks the sweep.
        /// </summary>
        private const double EPSILON = 0.000005;

        #region FlattPoints

        /// <summary>
        /// Converts the segment's sweep direction to a counterclockwise flag and fixes the
        /// tolerance at 1.
        /// </summary>
        internal static void FlattenArcSegment(IList<Point> points, Point startPoint, ArcSegment arc)
        {
            Size size = arc.Size;
            FlattenArcSegment(points, startPoint, arc.Point, size.Width, size.Height, arc.RotationAngle, arc.IsLargeArc,
                              arc.SweepDirection == SweepDirection.Counterclockwise, 1);
        }

        internal static void FlattenArcSegment(IList<Point> points, Point pt1, Point pt2,
                                               double radiusX, double radiusY, double angleRotation,
                                               bool isLargeArc, bool isCounterclockwise, double tolerance)
        {
            // Rotating by the negative ellipse angle and then scaling x by radiusY/radiusX turns
            // the ellipse into a circle of radius radiusY; with radii 20 and 10, x is halved.
            Matrix matrix = new Matrix();
            matrix.Rotate(-angleRotation);
            matrix.Scale(radiusY / radiusX, 1);
            pt1 = matrix.Transform(pt1);
            pt2 = matrix.Transform(pt2);

            Point midPoint = new Point((pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2);
            Vector vector = pt2 - pt1;
            double halfDistance = vector.Length / 2;

            Vector direction;
            // Whether the two flags agree decides on which side of the chord the centre lies, so
            // the perpendicular is taken one way or the other.
            if (isLargeArc == isCounterclockwise)
                direction = new Vector(-vector.Y, vector.X);
            else
                direction = new Vector(vector.Y, -vector.X);

            direction.Normalize();

            // Radii too small to reach both ends are scaled up together until the chord is a
            // diameter, so the centre lies on the chord.
            if (halfDistance > radiusY)
            {
                radiusX *= halfDistance / radiusY;
                radiusY = halfDistance;
            }
            // By Pythagoras this is the distance from the chord midpoint to the centre: radius 5
            // and half-chord 3 give 4.
            double determinant = Math.Sqrt(radiusY * radiusY - halfDistance * halfDistance);

            Point center = midPoint + determinant * direction;

            double angle1 = Math.Atan2(pt1.Y - center.Y, pt1.X - center.X);
            double angle2 = Math.Atan2(pt2.Y - center.Y, pt2.X - center.X);

            double angleDiff = Math.Abs(angle2 - angle1);
            bool angleCondition = false;

            // IEEERemainder's result picks the test: below 2*EPSILON, the order of the two angles
            // and the sweep direction decide; otherwise the large-arc flag is compared with
            // whether the difference is under a half turn.
            if (Math.IEEERemainder(angleDiff + EPSILON, Math.PI) < 2 * EPSILON)
            {
                angleCondition = isCounterclockwise == angle1 < angle2;
            }
            else
            {
                angleCondition = isLargeArc == (angleDiff < Math.PI);
            }

            // Adding a full turn to the smaller angle makes the sweep go the long way round: 0 and
            // π/2 become 2π and π/2, a sweep of 3π/2.
            if (angleCondition)
            {
                if (angle1 < angle2)
                    angle1 += 2 * Math.PI;
                else
                    angle2 += 2 * Math.PI;
            }

            // The inverse matrix maps points from circle space back to the ellipse's own rotation
            // and scale.
            matrix.Invert();

            // The step count grows with the ellipse size and the swept fraction. Example: radii 10
            // and 10, a half turn and tolerance 1 give 4*20*0.5 = 40 steps and 41 points. A short
            // arc takes at least one step, from its start to its end.
            int nDiv = Math.Max(1, (int)((4 * (radiusX + radiusY) * Math.Abs(angle2 - angle1) / (2 * Math.PI) / tolerance)));

            for (int i = 0; i <= nDiv; i++)
            {
                // Interpolates linearly from angle1 at i = 0 to angle2 at i = nDiv, so the first
                // and last points land on the arc's two ends.
                double angle = ((nDiv - i) * angle1 + i * angle2) / nDiv;
                // Both axes use radiusY because circle space holds a circle of that radius; the
                // inverse matrix restores the x stretch.
                double x = center.X + radiusY * Math.Cos(angle);
                double y = center.Y + radiusY * Math.Sin(angle);
                Point point = matrix.Transform(new Point(x, y));
                points.Add(point);
            }
        }

        #endregion
    }
}

/*
 * Numbers the seven WPF path segment kinds, from ArcSegment 0 to QuadraticBezierSegment 6.
 */
namespace FontReader.Enum
{
    enum PathSegmentType
    {
        ArcSegment=0,
        BezierSegment=1,
        LineSegment=2,
        PolyBezierSegment=3,
        PolyLineSegment=4,
        PolyQuadraticBezierSegment=5,
        QuadraticBezierSegment=6
    }
}

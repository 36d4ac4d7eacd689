/*
 * Internal data holder for a quadratic curve with a start, one control point and an end, each a
 * settable Point property.
 */
using System.Windows;

namespace FontReader.Model
{
    class QuadraticBezierCurve
    {
        private Point _startPoint;
        private Point _controlPoint;
        private Point _endPoint;

        public Point StartPoint { get => _startPoint; set => _startPoint = value; }
        public Point ControlPoint { get => _controlPoint; set => _controlPoint = value; }
        public Point EndPoint { get => _endPoint; set => _endPoint = value; }
    }
}

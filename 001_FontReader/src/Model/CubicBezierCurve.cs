/*
 * Plain data holder for one cubic curve: a start point, two control points and an end point, each
 * a WPF Point value exposed through a get/set property over a private field.
 */
using System.Windows;

namespace FontReader.Model
{
    public class CubicBezierCurve
    {
        private Point _startPoint ;
        private Point _firstControlPoint ;
        private Point _secondControlPoint ;
        private Point _endPoint ;

        public Point StartPoint { get => _startPoint; set => _startPoint = value; }
        public Point FirstControlPoint { get => _firstControlPoint; set => _firstControlPoint = value; }
        public Point SecondControlPoint { get => _secondControlPoint; set => _secondControlPoint = value; }
        public Point EndPoint { get => _endPoint; set => _endPoint = value; }
    }
}

using System.Collections.Generic;
using System.Windows.Media;
using ContourLibrary.Data;

namespace ContourLibrary.Plugin
{
    /// <summary>
    /// Turns closed shapes into stitch paths, one path for each shape.
    /// </summary>
    public interface ICoordPlugin
    {
        IEnumerable<IEnumerable<DoubleVertice>> Apply(IEnumerable<IEnumerable<DoubleVertice>> shapes);
        IEnumerable<IEnumerable<DoubleVertice>> Apply(IEnumerable<PointCollection> geometryShapes, double step, double width);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using ContourLibrary.Data;

namespace ContourLibrary.Prepare
{
    /// <summary>
    /// Fits outlines into a given area before they are zigzagged.
    /// </summary>
    public class Modifier
    {
        /// <summary>
        /// Moves all points so that the smallest X and Y become 0, and scales them by one factor so
        /// that the outline fits width by height with its proportions kept. Points at (10, 10) and
        /// (30, 20) fitted into 1000 by 1000 become (0, 0) and (1000, 500). The input is left as
        /// it is; no points give no polygons.
        /// </summary>
        public IEnumerable<IEnumerable<DoubleVertice>> ScaleAndShiftZero(IEnumerable<IEnumerable<DoubleVertice>> polygons, double width, double height)
        {
            var points = polygons.SelectMany(polygon => polygon).ToList();
            if (points.Count == 0)
                return new List<List<DoubleVertice>>();

            double minX = points.Min(point => point.X), minY = points.Min(point => point.Y);
            double scale = Math.Min(width / (points.Max(point => point.X) - minX), height / (points.Max(point => point.Y) - minY));

            return polygons.Select(polygon => polygon.Select(point => new DoubleVertice
            {
                X = (point.X - minX) * scale,
                Y = (point.Y - minY) * scale
            }).ToList()).ToList();
        }
    }
}

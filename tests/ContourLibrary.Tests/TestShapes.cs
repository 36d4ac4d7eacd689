using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ContourLibrary.Data;

namespace ContourLibrary.Tests
{
    /// <summary>
    /// Builds outlines and contour files for the tests, and measures stitches against them.
    /// </summary>
    internal static class TestShapes
    {
        /// <summary>
        /// A contour file of three countries; Widelandia, the second, is a 200 by 100 rectangle and
        /// a small square inside it, far enough from its corner that the jump there is split.
        /// </summary>
        internal const string ContourXml =
            "<xml>\n" +
            "  <trk name=\"Squareland\">\n    <poly>0,0 100,0 100,100 0,100 0,0</poly>\n  </trk>\n" +
            "  <trk name=\"Widelandia\">\n    <poly>0,0 200,0 200,100 0,100 0,0</poly>\n    <poly>120.5,20.5 160.5,20.5 160.5,60.5 120.5,60.5 120.5,20.5</poly>\n  </trk>\n" +
            "  <trk name=\"Thirdland\">\n    <poly>0,0 50,0 25,40 0,0</poly>\n  </trk>\n" +
            "</xml>\n";

        internal static List<DoubleVertice> Ring(params double[] xy)
        {
            return Enumerable.Range(0, xy.Length / 2).Select(i => new DoubleVertice { X = xy[2 * i], Y = xy[2 * i + 1] }).ToList();
        }

        /// <summary>
        /// Writes the files into a new folder of their own and gives the path of the first.
        /// </summary>
        internal static string WriteFiles(params string[] namesAndContents)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < namesAndContents.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(folder, namesAndContents[i]), namesAndContents[i + 1]);
            }

            return Path.Combine(folder, namesAndContents[0]);
        }

        internal static double Distance(DoubleVertice point, DoubleVertice other)
        {
            double dx = point.X - other.X, dy = point.Y - other.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        internal static double DistanceToEdges(DoubleVertice point, List<DoubleVertice> ring)
        {
            double nearest = double.MaxValue;
            for (int i = 1; i < ring.Count; i++)
            {
                DoubleVertice start = ring[i - 1], end = ring[i];
                double dx = end.X - start.X, dy = end.Y - start.Y;
                double t = Math.Max(0, Math.Min(1, ((point.X - start.X) * dx + (point.Y - start.Y) * dy) / (dx * dx + dy * dy)));
                nearest = Math.Min(nearest, Distance(point, new DoubleVertice { X = start.X + t * dx, Y = start.Y + t * dy }));
            }

            return nearest;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using ContourLibrary.Data;
using ContourLibrary.Plugin;
using Xunit;

namespace ContourLibrary.Tests
{
    public class ZigZaggerTests
    {
        [Fact]
        public void Apply_TurnsEachClosedShapeIntoOnePathAroundItsEdges()
        {
            var square = TestShapes.Ring(0, 0, 200, 0, 200, 200, 0, 200, 0, 0);
            var triangle = TestShapes.Ring(0, 0, 300, 0, 150, 200, 0, 0);
            ICoordPlugin plugin = new ZigZagger();

            var paths = plugin.Apply(new[] { square, triangle, TestShapes.Ring(0, 0, 100, 0) }).ToList();

            Assert.Equal(2, paths.Count);
            AssertPathGoesAround(paths[0].ToList(), square);
            AssertPathGoesAround(paths[1].ToList(), triangle);
        }

        /// <summary>
        /// Every stitch lies within the zigzag width of an edge, and every corner has a stitch near it.
        /// </summary>
        private static void AssertPathGoesAround(List<DoubleVertice> path, List<DoubleVertice> shape)
        {
            Assert.NotEmpty(path);
            Assert.All(path, point => Assert.InRange(TestShapes.DistanceToEdges(point, shape), 0, 25));
            Assert.All(shape, corner => Assert.Contains(path, point => TestShapes.Distance(point, corner) <= 25));
        }
    }
}

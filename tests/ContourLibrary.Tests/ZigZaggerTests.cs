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

            // The open square does not repeat its first corner at the end.
            var paths = plugin.Apply(new[] { square, triangle, TestShapes.Ring(0, 0, 100, 0), square.Take(4) }).ToList();

            Assert.Equal(3, paths.Count);
            AssertPathGoesAround(paths[0].ToList(), square);
            AssertPathGoesAround(paths[1].ToList(), triangle);
            AssertPathGoesAround(paths[2].ToList(), square);
        }

        [Fact]
        public void Apply_StitchesAShapeWithAnEdgeFromAVertexToItself()
        {
            DoubleVertice start = new DoubleVertice { X = 0, Y = 0 }, end = new DoubleVertice { X = 200, Y = 0 };

            var paths = new ZigZagger().Apply(new[] { new List<DoubleVertice> { start, end, end } }).ToList();

            AssertPathGoesAround(paths.Single().ToList(), new List<DoubleVertice> { start, end });
        }

        /// <summary>
        /// Every stitch lies within the zigzag width of an edge, and half the width away from the
        /// corners' turns; every corner has a stitch near it.
        /// </summary>
        private static void AssertPathGoesAround(List<DoubleVertice> path, List<DoubleVertice> shape)
        {
            Assert.NotEmpty(path);
            Assert.All(path, point => Assert.InRange(TestShapes.DistanceToEdges(point, shape), 0, 25));
            Assert.All(path.Where(point => shape.All(corner => TestShapes.Distance(point, corner) > 40)),
                point => Assert.InRange(TestShapes.DistanceToEdges(point, shape), 0, 12.501));
            Assert.All(shape, corner => Assert.Contains(path, point => TestShapes.Distance(point, corner) <= 25));
        }
    }
}

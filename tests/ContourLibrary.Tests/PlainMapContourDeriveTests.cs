/*
 * Checks that PlainMapContourDerive scales Widelandia's two polygons by one factor into 1000 by
 * 500, and gives null for a blank or unknown name.
 */
using System.Linq;
using ContourLibrary.ContourDeriving;
using Xunit;

namespace ContourLibrary.Tests
{
    public class PlainMapContourDeriveTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void GetZigzagVerticesByCountryName_ScalesTheNamedCountryInto1000By1000(bool oneLine)
        {
            // Removing newlines and every double space strips all indentation while the single
            // spaces between points stay, so the file must be read the same with or without white
            // space between elements.
            var xml = oneLine ? TestShapes.ContourXml.Replace("\n", "").Replace("  ", "") : TestShapes.ContourXml;
            var filePath = TestShapes.WriteFiles("contours.xml", xml);

            var paths = new PlainMapContourDerive().GetZigzagVerticesByCountryName("Widelandia", filePath).ToList();

            Assert.Equal(2, paths.Count);
            var points = paths.SelectMany(path => path).ToList();
            // The 200 by 100 rectangle times 1000 / 200 = 5 spans 0 to 1000 in X and 0 to 500 in
            // Y; each bound allows 12.5 either way.
            Assert.InRange(points.Min(point => point.X), -12.5, 12.5);
            Assert.InRange(points.Max(point => point.X), 987.5, 1012.5);
            Assert.InRange(points.Min(point => point.Y), -12.5, 12.5);
            Assert.InRange(points.Max(point => point.Y), 487.5, 512.5);
            // The small square, from 120.5 to 160.5, is scaled by the same factor of 5.
            Assert.InRange(paths[1].Max(point => point.X), 802.5 - 12.5, 802.5 + 12.5);
        }

        [Fact]
        public void GetZigzagVerticesByCountryName_GivesNullForBlankOrUnknownName()
        {
            var filePath = TestShapes.WriteFiles("contours.xml", TestShapes.ContourXml);
            var derive = new PlainMapContourDerive();

            // Both cases must give null, not an empty sequence.
            Assert.Null(derive.GetZigzagVerticesByCountryName(" ", filePath));
            Assert.Null(derive.GetZigzagVerticesByCountryName("Atlantis", filePath));
        }
    }
}

/*
 * Checks the SVG, DST and PNG writers and the SVG string extension against the zigzag paths that
 * PlainMapContourDerive gives for Widelandia. The DST test decodes the records back into absolute
 * points with the flag table and compares them with the zigzag. The last test requires that the
 * DST and PNG writers write nothing for blank names.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ContourLibrary.ContourDeriving;
using ContourLibrary.CoordsStreaming;
using ContourLibrary.Data;
using ContourLibrary.Extension;
using Xunit;

namespace ContourLibrary.Tests
{
    public class ContourStreamTests
    {
        private static readonly XNamespace Svg = "http://www.w3.org/2000/svg";

        /// <summary>
        /// For each DST flag: the byte, its bit, and the move it stands for.
        /// </summary>
        private static readonly int[,] DstFlags =
        {
            { 0, 0x01, 1, 0 }, { 0, 0x02, -1, 0 }, { 0, 0x04, 9, 0 }, { 0, 0x08, -9, 0 },
            { 0, 0x80, 0, 1 }, { 0, 0x40, 0, -1 }, { 0, 0x20, 0, 9 }, { 0, 0x10, 0, -9 },
            { 1, 0x01, 3, 0 }, { 1, 0x02, -3, 0 }, { 1, 0x04, 27, 0 }, { 1, 0x08, -27, 0 },
            { 1, 0x80, 0, 3 }, { 1, 0x40, 0, -3 }, { 1, 0x20, 0, 27 }, { 1, 0x10, 0, -27 },
            { 2, 0x04, 81, 0 }, { 2, 0x08, -81, 0 }, { 2, 0x20, 0, 81 }, { 2, 0x10, 0, -81 }
        };

        /// <summary>
        /// xUnit makes a new instance for each test, so each test reads its own file in a new temp
        /// folder.
        /// </summary>
        private readonly string _filePath = TestShapes.WriteFiles("contours.xml", TestShapes.ContourXml);

        [Fact]
        public void ContourCoords2SvgStream_WritesOnePolylineForEachZigzagPath()
        {
            // The expected paths come from the same derive call, so this test checks that the
            // writer copies the paths, not what shape they have.
            var expected = Zigzags();
            var stream = new MemoryStream();

            new ContourCoords2SvgStream().WriteContourCoords2Stream(stream, 1000, "Widelandia", _filePath);

            var svg = XDocument.Parse(Encoding.UTF8.GetString(stream.ToArray())).Root;
            // Size 1000 must appear as a square view box from 0 to 1000.
            Assert.Equal("0 0 1000 1000", (string)svg.Attribute("viewBox"));
            var polylines = svg.Elements(Svg + "polyline").ToList();
            Assert.Equal(expected.Count, polylines.Count);
            for (int i = 0; i < expected.Count; i++)
            {
                // Points are split on single spaces and commas and parsed in the invariant
                // culture; with the round-trip format the doubles come back exact, so
                // DoubleVertice.Equals can compare them.
                var points = ((string)polylines[i].Attribute("points")).Split(' ').Select(point => point.Split(','))
                    .Select(xy => new DoubleVertice { X = double.Parse(xy[0], CultureInfo.InvariantCulture), Y = double.Parse(xy[1], CultureInfo.InvariantCulture) });
                Assert.Equal(expected[i], points);
            }
        }

        [Fact]
        public void GetGlyphSvgStringFromDoubleVerticeEnumeration_SetsWidthAndHeightToTheSize()
        {
            // Size 300 must set both width and height to 300; the two polylines are Widelandia's
            // two paths.
            var svg = XDocument.Parse(Zigzags().GetGlyphSvgStringFromDoubleVerticeEnumeration(300)).Root;

            Assert.Equal("300", (string)svg.Attribute("width"));
            Assert.Equal("300", (string)svg.Attribute("height"));
            Assert.Equal(2, svg.Elements(Svg + "polyline").Count());
        }

        [Fact]
        public void ContourCoords2DstStream_WritesNamedHeaderAndStitchesOnTheZigzag()
        {
            // The first point of each path is reached by a jump, so only the rest count as
            // stitches; their coordinates are cut to whole numbers by the int cast.
            var expected = Zigzags().SelectMany(path => path.Skip(1)).Select(point => new Point((int)point.X, (int)point.Y)).ToList();
            var stream = new MemoryStream();

            new ContourCoords2DstStream().WriteContourCoords2Stream(stream, 1000, "Widelandia", _filePath);

            var dst = stream.ToArray();
            Assert.StartsWith("LA:Widelandia", Encoding.ASCII.GetString(dst, 0, 512));
            var stitches = new List<Point>();
            // Records start after the 512-byte header and run until one whose third byte is 0xF3;
            // x and y sum every record's move, so a jump split into several records still ends on
            // its target, and colour changes add nothing.
            int x = 0, y = 0, offset = 512;
            for (; dst[offset + 2] != 0xF3; offset += 3)
            {
                for (int flag = 0; flag < DstFlags.GetLength(0); flag++)
                {
                    // A record may set several flags; a move of 5 in X sets +9 and -1 in byte 0
                    // and -3 in byte 1.
                    if ((dst[offset + DstFlags[flag, 0]] & DstFlags[flag, 1]) == 0) continue;
                    x += DstFlags[flag, 2];
                    y += DstFlags[flag, 3];
                }

                // Jumps, with the high bit of the third byte, move to a block's first point.
                if ((dst[offset + 2] & 0x80) == 0) stitches.Add(new Point(x, y));
            }

            // The end record must be the last three bytes.
            Assert.Equal(dst.Length, offset + 3);
            Assert.Equal(expected, stitches);
        }

        [Fact]
        public void ContourCoords2PngStream_DrawsTheZigzagInDeepSkyBlue()
        {
            var stream = new MemoryStream();

            // Size 200 must give a 200 by 200 image.
            new ContourCoords2PngStream().WriteContourCoords2Stream(stream, 200, "Widelandia", _filePath);

            stream.Position = 0;
            using (var bitmap = new Bitmap(stream))
            {
                Assert.Equal(new Size(200, 200), bitmap.Size);
                // Both the block colour and the white background must appear somewhere among the
                // pixels.
                var pixels = Enumerable.Range(0, 200 * 200).Select(i => bitmap.GetPixel(i % 200, i / 200).ToArgb()).ToList();
                Assert.Contains(Color.DeepSkyBlue.ToArgb(), pixels);
                Assert.Contains(Color.White.ToArgb(), pixels);
            }
        }

        [Fact]
        public void DstAndPngWriters_LeaveTheStreamEmptyForBlankName()
        {
            var dstStream = new MemoryStream();
            var pngStream = new MemoryStream();

            // A blank and an empty name must leave the streams at length 0, without even a header.
            new ContourCoords2DstStream().WriteContourCoords2Stream(dstStream, 1000, " ", _filePath);
            new ContourCoords2PngStream().WriteContourCoords2Stream(pngStream, 200, "", _filePath);

            Assert.Equal(0, dstStream.Length);
            Assert.Equal(0, pngStream.Length);
        }

        private List<List<DoubleVertice>> Zigzags()
        {
            // Each path is made a list so it can be indexed and enumerated more than once.
            return new PlainMapContourDerive().GetZigzagVerticesByCountryName("Widelandia", _filePath).Select(path => path.ToList()).ToList();
        }
    }
}

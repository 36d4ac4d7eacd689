/*
 * Writes a country's zigzag outline as SVG. The vertex lists from PlainMapContourDerive and the
 * size go straight to Vertices2SvgStream, without being turned into coordinate blocks.
 */
using System.IO;
using ContourLibrary.ContourDeriving;
using ContourLibrary.Interfaces;
using ContourLibrary.SvgStream;

namespace ContourLibrary.CoordsStreaming
{
    public class ContourCoords2SvgStream : Coords2Stream<PlainMapContourDerive>, IContourCoordsStreamWriting
    {
        public void WriteContourCoords2Stream(Stream stream, int size, string name, string filePath)
        {
            var svgStream = new Vertices2SvgStream(stream, contourZigzags.GetZigzagVerticesByCountryName(name, filePath), size);
            svgStream.WriteSvg();
        }
    }
}

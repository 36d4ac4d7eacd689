/*
 * Writes a country's zigzag outline as a DST stitch stream. The name serves both as the design
 * name and as the search key, and every block gets the BurlyWood color.
 */
using System.Drawing;
using System.IO;
using ContourLibrary.ContourDeriving;
using ContourLibrary.Interfaces;
using EmbroideryFile;

namespace ContourLibrary.CoordsStreaming
{
    public class ContourCoords2DstStream : Coords2Stream<PlainMapContourDerive>, IContourCoordsStreamWriting
    {
        public void WriteContourCoords2Stream(Stream stream, int size, string name, string filePath)
        {
            var dstFile = new DstFile
            {
                Design =
                {
                    DesignName = name
                }
            };

            dstFile.WriteStitchesToDstStream(GetCoordsBlockList(contourZigzags.GetZigzagVerticesByCountryName(name, filePath), Color.BurlyWood), stream);
        }
    }
}

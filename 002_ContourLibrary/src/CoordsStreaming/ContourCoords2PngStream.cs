/*
 * Renders a country's zigzag outline as a PNG. The vertices come from PlainMapContourDerive and
 * are truncated into DeepSkyBlue coordinate blocks. Their Y values are then negated, and
 * StitchToBmp draws them at the requested size.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ContourLibrary.ContourDeriving;
using ContourLibrary.Interfaces;
using Coord.CommonType;
using EmbroideryFile;

namespace ContourLibrary.CoordsStreaming
{
    public class ContourCoords2PngStream : Coords2Stream<PlainMapContourDerive>, IWriteCoords2Stream, IContourCoordsStreamWriting
    {
        public void WriteCoords(Stream stream, List<CoordsBlock> coords, int size)
        {
            var stitchToBmp = new StitchToBmp(GetInversedY(coords), size);
            stitchToBmp.FillStreamWithPng(stream);
        }

        public void WriteContourCoords2Stream(Stream stream, int size, string name, string filePath)
        {
            // A blank name, a null block list or an empty one leaves the stream untouched.
            if (string.IsNullOrWhiteSpace(name)) return;

            var coordsBlocks = GetCoordsBlockList(contourZigzags.GetZigzagVerticesByCountryName(name, filePath), Color.DeepSkyBlue);

            if (coordsBlocks != null && coordsBlocks.Count > 0) WriteCoords(stream, coordsBlocks, size);
        }

        /// <summary>
        /// Copies each block with its color and every Y negated, so (10, 250) becomes (10, -250).
        /// The input blocks are not changed.
        /// </summary>
        private List<CoordsBlock> GetInversedY(IEnumerable<CoordsBlock> coords)
        {
            var coordsBlocks = new List<CoordsBlock>();
            CoordsBlock coordsBlock;
            foreach (var block in coords)
            {
                coordsBlock = new CoordsBlock(block.Color);
                coordsBlock.AddRange(block.Select(point => new Coords
                {
                    X = point.X,
                    Y = -point.Y
                }));
               
                coordsBlocks.Add(coordsBlock);
            }
            return coordsBlocks;
        }
    }
}

/*
 * Shared base for the contour stream writers. T is built once in the constructor and supplies
 * zigzag vertex lists by country name, and GetCoordsBlockList turns those lists into colored
 * integer coordinate blocks for the writers. The two public Write methods only forward to the
 * writer object passed in, so the output comes from that object's own deriver and format.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ContourLibrary.ContourDeriving;
using ContourLibrary.Data;
using ContourLibrary.Interfaces;
using Coord.CommonType;
using EmbroideryFile;

namespace ContourLibrary.CoordsStreaming
{
    public class Coords2Stream<T> where T : IGetZigzagVerticesByCountryName, new()
    {
        protected readonly IGetZigzagVerticesByCountryName contourZigzags;

        public Coords2Stream()
        {
            contourZigzags = new T();
        }

        public void WriteContourCoords2Stream(IContourCoordsStreamWriting coordsStreamWriting, Stream stream, int size, string name, string filePath)
        {
            coordsStreamWriting.WriteContourCoords2Stream(stream, size, name, filePath);
        }

        public void WriteCoords2Stream(IWriteCoords2Stream coordsStreamWriting, Stream stream, List<CoordsBlock> coords, int size)
        {
            coordsStreamWriting.WriteCoords(stream, coords, size);
        }

        /// <summary>
        /// Makes one block per polygon, in order. The cast truncates toward zero, so (12.9, -40.6)
        /// becomes (12, -40). Y keeps its sign here, unlike in the glyph writers. Null input gives
        /// null output.
        /// </summary>
        protected List<CoordsBlock> GetCoordsBlockList(IEnumerable<IEnumerable<DoubleVertice>> polygons, Color color)
        {
            if (null == polygons) return null;
            
            var coordsBlockList = new List<CoordsBlock>();
            CoordsBlock coordsBlock;
            foreach(var polygon in polygons)
            {
                coordsBlock = new CoordsBlock();
                foreach(var vertice in polygon)
                {
                    coordsBlock.Add(new Coords{X = (int)vertice.X, Y = (int)vertice.Y});
                }
                coordsBlock.Color = color;
                coordsBlockList.Add(coordsBlock);
            }

            return coordsBlockList;
        }

        protected IEnumerable<IEnumerable<DoubleVertice>> GetCoords(string name, string filePath)
        {
            return contourZigzags.GetZigzagVerticesByCountryName(name, filePath);
        }
    }
}

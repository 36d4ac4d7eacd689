using System.Collections.Generic;
using System.IO;
using Coord.CommonType;

namespace ContourLibrary.Interfaces
{
    /// <summary>
    /// Writes stitch blocks to a stream at the given size.
    /// </summary>
    public interface IWriteCoords2Stream
    {
        void WriteCoords(Stream stream, List<CoordsBlock> coords, int size);
    }
}

using System.IO;

namespace ContourLibrary.Interfaces
{
    /// <summary>
    /// Writes the zigzag of the named country, found in the given file, to a stream.
    /// </summary>
    public interface IContourCoordsStreamWriting
    {
        void WriteContourCoords2Stream(Stream stream, int size, string name, string filePath);
    }
}

using System.Collections.Generic;
using ContourLibrary.Data;

namespace ContourLibrary.CoordsStreaming
{
    /// <summary>
    /// Finds a country's outline in a file and gives its zigzag paths, or null when none is found.
    /// </summary>
    public interface IGetZigzagVerticesByCountryName
    {
        IEnumerable<IEnumerable<DoubleVertice>> GetZigzagVerticesByCountryName(string countryName, string filePath);
    }
}

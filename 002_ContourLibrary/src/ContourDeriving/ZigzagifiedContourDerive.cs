/*
 * Template for country outlines: subclasses supply raw polygons through GetCountryContourVertices,
 * and GetZigzagVerticesByCountryName passes them through Modifier.ScaleAndShiftZero with 1000,
 * 1000 and then through the ZigZagger plugin. A blank name or a null polygon list returns null
 * before either step runs.
 */
using System.Collections.Generic;
using ContourLibrary.Data;
using ContourLibrary.Plugin;
using ContourLibrary.Prepare;

namespace ContourLibrary.ContourDeriving
{
    public abstract class ZigzagifiedContourDerive: CoordsStreaming.IGetZigzagVerticesByCountryName
    {
        protected abstract IEnumerable<IEnumerable<DoubleVertice>> GetCountryContourVertices(string countryName, string filePath);

        public IEnumerable<IEnumerable<DoubleVertice>> GetZigzagVerticesByCountryName(string countryName, string filePath)
        {
            if (string.IsNullOrWhiteSpace(countryName)) return null;

            var polygons = GetCountryContourVertices(countryName, filePath);

            if (null == polygons) return null;

            var modifier = new Modifier();
            var preparedPolygons = modifier.ScaleAndShiftZero(polygons, 1000, 1000);

            ICoordPlugin zigZagger = new ZigZagger();
            return zigZagger.Apply(preparedPolygons);
        }
    }
}

using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using Coord.CommonType;
using ContourLibrary.Data;
using ContourLibrary.Extension;

namespace ContourLibrary.ContourDeriving
{
    /// <summary>
    /// Reads one outline from an XML contour file: the first iterated element whose search
    /// attribute matches gives one polygon for each of its polygon elements.
    /// </summary>
    public class XmlContourLoader
    {
        /// <summary>
        /// Points in a polygon element are separated by white space, and each point's X and Y by
        /// the delimiter. No matching element gives null.
        /// </summary>
        public ContourPolygons LoadContourFromFile(ContourSearchInfo searchInfo)
        {
            using (var reader = XmlReader.Create(searchInfo.FilePath))
            {
                if (!reader.ReadToFollowing(searchInfo.StartElementName) || !reader.ReadToDescendant(searchInfo.IteratedElementName))
                    return null;

                var contourElement = reader.ReadElements(searchInfo.IteratedElementName)
                    .FirstOrDefault(element => element != null && (string)element.Attribute(searchInfo.SearchAttributeName) == searchInfo.SearchAttributeValue);
                if (contourElement == null)
                    return null;

                var contourPolygons = new ContourPolygons();
                foreach (var polygonElement in contourElement.Elements(searchInfo.PolygonElementName))
                {
                    contourPolygons.Polygons.Add(polygonElement.Value
                        .Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                        .Select(point => point.Split(searchInfo.Delimiter))
                        .Select(xy => new DoubleVertice
                        {
                            X = double.Parse(xy[0], CultureInfo.InvariantCulture),
                            Y = double.Parse(xy[1], CultureInfo.InvariantCulture)
                        }).ToList());
                }

                return contourPolygons;
            }
        }
    }
}

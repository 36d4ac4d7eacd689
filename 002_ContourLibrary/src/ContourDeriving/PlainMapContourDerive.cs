/*
 * Finds one country's outline in an XML contour file and feeds it to the zigzag pipeline inherited
 * from ZigzagifiedContourDerive. GetCountryContourVertices hands XmlContourLoader a
 * ContourSearchInfo and returns the loaded polygon list, or null for a blank name or a failed
 * load.
 */
using System.Collections.Generic;
using Coord.CommonType;
using ContourLibrary.Data;

namespace ContourLibrary.ContourDeriving
{
    public class PlainMapContourDerive: ZigzagifiedContourDerive
    {
        private readonly XmlContourLoader _loader;

        public PlainMapContourDerive()
        {
            _loader = new XmlContourLoader();
        }

        protected override IEnumerable<IEnumerable<DoubleVertice>> GetCountryContourVertices(string countryName, string filePath)
        {
            if (string.IsNullOrWhiteSpace(countryName)) return null;
            
            // The search starts at the "xml" element and walks the "trk" elements. It takes the
            // one whose "name" attribute equals countryName and reads its "poly" elements, using
            // ',' as the delimiter.
            var contourPolygons = _loader.LoadContourFromFile(new ContourSearchInfo {
                Delimiter = ',',
                FilePath = filePath,
                IteratedElementName = "trk",
                PolygonElementName = "poly",
                SearchAttributeName = "name",
                SearchAttributeValue = countryName,
                StartElementName = "xml"                
            });

            if (contourPolygons == null)
                return null;

            return contourPolygons.Polygons;
        }
    }
}

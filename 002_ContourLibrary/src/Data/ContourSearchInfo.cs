/*
 * Holds the element names, the attribute filter, the delimiter and the file path that
 * PlainMapContourDerive fills in for XmlContourLoader.LoadContourFromFile.
 */
namespace ContourLibrary.Data
{
    public class ContourSearchInfo
    {
        public string StartElementName { get; set; }

        public string IteratedElementName { get; set; }

        public string SearchAttributeName { get; set; }

        public string SearchAttributeValue { get; set; }

        public string PolygonElementName { get; set; }

        public char Delimiter { get; set; }

        public string FilePath { get; set; }
    }
}

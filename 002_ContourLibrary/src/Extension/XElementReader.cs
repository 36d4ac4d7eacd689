using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace ContourLibrary.Extension
{
    /// <summary>
    /// Streams elements with the given name, starting at the reader's position.
    /// </summary>
    public static class XElementReader
    {
        public static IEnumerable<XElement> ReadElements(this XmlReader reader, string elementName)
        {
            XElement element = null;

            // A reader that has not started or sits on an end tag yields null, so callers must
            // skip nulls.
            if (reader.NodeType == XmlNodeType.None || reader.NodeType == XmlNodeType.EndElement)
            {
                yield return null;
            }

            if(reader.Name == elementName)
            {
                // XNode.ReadFrom leaves the reader on the node right after the element, which may
                // already be the next sibling.
                yield return (XElement)XNode.ReadFrom(reader);
            }

            // A sibling that the reader already sits on is read as it is; only otherwise does the
            // reader move on to the next one.
            while (reader.IsStartElement(elementName) || reader.ReadToNextSibling(elementName))
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    element = XNode.ReadFrom(reader) as XElement;                        
                }
                else
                {
                    yield return null;
                }

                if (reader.NodeType == XmlNodeType.None || reader.NodeType == XmlNodeType.EndElement)
                {
                    yield return null;
                }

                // Once set, element keeps its value, so a later pass can yield the same element
                // again.
                if (null != element) yield return element;
            }
        }
    }
}

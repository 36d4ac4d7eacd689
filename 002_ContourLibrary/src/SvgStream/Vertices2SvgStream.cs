using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ContourLibrary.Data;

namespace ContourLibrary.SvgStream
{
    /// <summary>
    /// Writes vertex lists to a stream as one SVG document, one polyline for each list, with the
    /// coordinates as they are. The caller's stream is left open.
    /// </summary>
    public class Vertices2SvgStream
    {
        private const string SvgNamespace = "http://www.w3.org/2000/svg";

        private readonly Stream _stream;
        private readonly IEnumerable<IEnumerable<DoubleVertice>> _vertices;
        private readonly int _size;
        private long _svgStart;

        public Vertices2SvgStream(Stream stream, IEnumerable<IEnumerable<DoubleVertice>> vertices, int size)
        {
            _stream = stream;
            _vertices = vertices;
            _size = size;
        }

        /// <summary>
        /// The view box is 0 0 size size. Null vertices write nothing.
        /// </summary>
        public void WriteSvg()
        {
            WriteSvgDocument(null, null);
        }

        /// <summary>
        /// Writes the same document as WriteSvg(), with its width and height set as well.
        /// </summary>
        public void WriteSvg(int width, int height)
        {
            WriteSvgDocument(width, height);
        }

        /// <summary>
        /// Reads back the SVG text written to the stream, from its start.
        /// </summary>
        public string ReadSvgString()
        {
            _stream.Position = _svgStart;
            using (var reader = new StreamReader(_stream, Encoding.UTF8, false, 1024, true))
            {
                return reader.ReadToEnd();
            }
        }

        private void WriteSvgDocument(int? width, int? height)
        {
            if (null == _vertices) return;

            _svgStart = _stream.Position;
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (var writer = XmlWriter.Create(_stream, settings))
            {
                writer.WriteStartElement("svg", SvgNamespace);
                writer.WriteAttributeString("viewBox", string.Format(CultureInfo.InvariantCulture, "0 0 {0} {0}", _size));
                if (width.HasValue && height.HasValue)
                {
                    writer.WriteAttributeString("width", width.Value.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("height", height.Value.ToString(CultureInfo.InvariantCulture));
                }

                foreach (var polyline in _vertices)
                {
                    writer.WriteStartElement("polyline", SvgNamespace);
                    writer.WriteAttributeString("points", string.Join(" ", polyline.Select(vertice =>
                        vertice.X.ToString("R", CultureInfo.InvariantCulture) + "," + vertice.Y.ToString("R", CultureInfo.InvariantCulture))));
                    writer.WriteAttributeString("fill", "none");
                    writer.WriteAttributeString("stroke", "black");
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }
    }
}

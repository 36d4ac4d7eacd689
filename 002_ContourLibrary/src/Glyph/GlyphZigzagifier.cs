/*
 * Turns one font glyph into zigzag outlines. GlyphDeriver yields the glyph's point collections,
 * GetNormalizedCoords shifts them so their smallest X and Y are zero, and the ZigZagger plugin
 * applies the step and width. The two-argument constructor loads the font at once; after the
 * default constructor, LoadFont sets it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using ContourLibrary.ContourDeriving;
using ContourLibrary.Data;
using ContourLibrary.Plugin;
using FontReader.Main;

namespace ContourLibrary.Glyph
{
    public class GlyphZigzagifier
    {
        private readonly GlyphDeriver _glyphDeriver;
        private readonly ICoordPlugin _zigZagger;

        public IDictionary<int, ushort> CharacterMap
        {
            get { return _glyphDeriver != null ? _glyphDeriver.CharacterMap : new Dictionary<int, ushort>(); }
        }

        public GlyphZigzagifier()
        {
            _glyphDeriver = new GlyphDeriver();
            _zigZagger = new ZigZagger();
        }

        public GlyphZigzagifier(string fontFilePath, string fontFaceName)
        {
            _glyphDeriver = new GlyphDeriver();
            _zigZagger = new ZigZagger();

            LoadFont(fontFilePath, fontFaceName);
        }

        public void LoadFont(string fontFilePath, string fontFaceName)
        {
            _glyphDeriver.LoadFont(fontFilePath, fontFaceName);
        }

        public IEnumerable<IEnumerable<DoubleVertice>> GetGlyphZigzags(ushort glyphIndex, double renderingEmSize, double hintingEmSize, double step, double width)
        {
            // renderingEmSize and hintingEmSize go to GlyphDeriver unchanged, while step and width
            // go only to the zigzag plugin.
            var glyphPoints = GetNormalizedCoords(_glyphDeriver.GetGlyphPointCollectionEnumeration(glyphIndex, renderingEmSize, hintingEmSize));
            if (null == glyphPoints)
                return null;

            return _zigZagger.Apply(glyphPoints, step, width);
        }

        /// <summary>
        /// Finds the smallest X and the smallest Y across all collections, then subtracts them from
        /// every point, so (5, 8) and (9, 3) become (0, 5) and (4, 0). pointsList is enumerated
        /// twice, so it must be re-enumerable. An empty input gives an empty list.
        /// </summary>
        private IEnumerable<PointCollection> GetNormalizedCoords(IEnumerable<PointCollection> pointsList)
        {
            var normalizedList = new List<PointCollection>();
            double minX = double.MaxValue, minY = double.MaxValue;
            foreach (var pointCollection in pointsList)
            {
                foreach (var point in pointCollection)
                {
                    if (minX > point.X) minX = point.X;
                    if (minY > point.Y) minY = point.Y;
                }
            }
            foreach (var pointCollection in pointsList)
            {
                var normalizedPointCollection = new PointCollection();
                foreach(var point in pointCollection)
                {
                    normalizedPointCollection.Add(new Point(point.X - minX, point.Y - minY));
                }
                normalizedList.Add(normalizedPointCollection);
            } 

            return normalizedList;
        }
    }
}

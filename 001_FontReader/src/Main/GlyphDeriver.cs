/*
 * Implements IFontGlypher on top of a FontLoader and a GlyphParser: a constructor or LoadFont
 * stores the font location and the chosen GlyphTypeface, and later queries read that state.
 * CharacterMap is built lazily, loading the default typeface first if none is chosen yet, and its
 * glyph indices drive the bulk GetFontGlyphs calls. Those calls pack the map, the typeface names
 * and each glyph's point lists into a new FontModel. A typeface must be loaded before glyph points
 * are asked for, since the parser dereferences it.
 */
using System.Collections.Generic;

using System.Windows.Media;
using FontReader.Enum;
using FontReader.Loading;
using FontReader.Model;
using FontReader.Interface;

namespace FontReader.Main
{
    public class GlyphDeriver : IFontGlypher
    {
        /// <summary>
        /// Location that CharacterMap loads the default typeface from when no typeface has been
        /// chosen yet.
        /// </summary>
        private string _fontLocation;
        private readonly FontLoader _fontLoader;
        private readonly GlyphParser _glyphParser;
        private GlyphTypeface _glyphTypeface;

        /// <summary>
        /// Filled on the first read of CharacterMap that yields a map, and kept from then on.
        /// </summary>
        private IDictionary<int, ushort> _characterMap;
        private IEnumerable<string> _typefaceNames;

        public IDictionary<int, ushort> CharacterMap
        {
            get
            {
                if (_characterMap == null)
                {
                    // Loads the default typeface only if none was chosen, then reads its
                    // code-point-to-glyph map.
                    if (_fontLoader != null)
                    {
                        if (_glyphTypeface == null)
                        {
                            _fontLoader.GetGlyphTypeface(_fontLocation, out _glyphTypeface);
                        }
                        _characterMap = _fontLoader.GetCharactersMap(_glyphTypeface);
                    }
                }

                // When no map could be obtained, each read returns a new empty dictionary, so
                // callers never get null and the next read tries to load again.
                if (_characterMap != null)
                    return _characterMap;
                else
                    return new Dictionary<int, ushort>();
            }
        }

        public IEnumerable<string> TypefaceNames
        {
            get
            {
                // Computed once from the loader's loaded families and cached for later reads.
                if (_typefaceNames == null)
                {
                    if (_fontLoader != null)
                        _typefaceNames = _fontLoader.GetTypefaceNames();
                }

                return _typefaceNames;
            }
        }

        public GlyphDeriver()
        {
            _fontLoader = new FontLoader();
            _glyphParser = new GlyphParser();
        }

        public GlyphDeriver(string fontLocation)
        {
            _fontLocation = fontLocation;
            _fontLoader = new FontLoader(fontLocation);
            _glyphParser = new GlyphParser();
        }

        public void LoadFont(string fontFilePath, string typeFaceName)
        {
            _fontLocation = fontFilePath;
            // The typeface whose first face name equals typeFaceName is stored, otherwise the
            // first typeface at the path, or null.
            _fontLoader.GetGlyphTypeface(fontFilePath, typeFaceName, out _glyphTypeface);
        }

        public void LoadFont(string fontFilePath)
        {
            // Stores the first typeface of the first family at the path; unlike the other
            // overload, the stored location is left as it was.
            _fontLoader.GetGlyphTypeface(fontFilePath, out _glyphTypeface);
        }

        public string GetFontName()
        {
            return _fontLoader.GetFontName();
        }

        public IEnumerable<PointCollection> GetGlyphPointCollectionEnumeration(ushort glyphIndex,
            double renderingEmSize, double hintingEmSize)
        {
            // glyphIndex is a glyph index, not a code point; CharacterMap converts code points to
            // glyph indices.
            return _glyphParser.GetGlyphPathGeometryPoints(_glyphTypeface, glyphIndex, renderingEmSize, hintingEmSize);
        }

        private IDictionary<ushort, IEnumerable<PointCollection>> GetAllGlyphPointCollectionEnumeration(double renderingEmSize,
            double hintingEmSize)
        {
            var glyphCollection = new Dictionary<ushort, IEnumerable<PointCollection>>();
            // Several code points can share a glyph, so ContainsKey keeps one entry per glyph
            // index: values 36, 36, 37 give the keys 36 and 37.
            var glyphIndices = CharacterMap.Values;
            foreach (var glyphIndex in glyphIndices)
            {
                if (!glyphCollection.ContainsKey(glyphIndex))
                    glyphCollection.Add(glyphIndex,_glyphParser.GetGlyphPathGeometryPoints(_glyphTypeface, glyphIndex, renderingEmSize, hintingEmSize));
            }

            return glyphCollection;
        }

        private IDictionary<ushort, IEnumerable<PointCollection>> GetAllGlyphPointCollectionEnumeration(double renderingEmSize,
            double hintingEmSize,int start,int end)
        {
            var glyphCollection = new Dictionary<ushort, IEnumerable<PointCollection>>();
            var glyphIndices = CharacterMap.Values;
            // counter counts map entries, duplicates included, in the map's enumeration order, and
            // start and end are inclusive: with values 36, 36, 37, start 1 and end 2 give glyphs
            // 36 and 37.
            int counter = 0;
            foreach (var glyphIndex in glyphIndices)
            {
                if (!glyphCollection.ContainsKey(glyphIndex) && start <= counter && end >= counter)
                    glyphCollection.Add(glyphIndex, _glyphParser.GetGlyphPathGeometryPoints(_glyphTypeface, glyphIndex, renderingEmSize, hintingEmSize));



                counter++;
            }

            return glyphCollection;
        }

        /// <summary>
        /// Uses a rendering size of 1000 and a hinting size of 100.
        /// </summary>
        public FontModel GetFontGlyphs()
        {
            return new FontModel()
            {
                CharacterMap = CharacterMap,
                TypefaceNames = TypefaceNames,
                GlyphPointCollection = GetAllGlyphPointCollectionEnumeration(1000,100)
            };
        }

        public FontModel GetFontGlyphs(double renderingEmSize, double hintingEmSize)
        {
            // Every call parses all glyphs again; the result is not cached.
            return new FontModel()
            {
                CharacterMap = CharacterMap,
                TypefaceNames = TypefaceNames,
                GlyphPointCollection = GetAllGlyphPointCollectionEnumeration(renderingEmSize, hintingEmSize)
            };
        }

        public FontModel GetFontGlyphs(double renderingEmSize, double hintingEmSize,int start,int end)
        {
            return new FontModel()
            {
                CharacterMap = CharacterMap,
                TypefaceNames = TypefaceNames,
                GlyphPointCollection = GetAllGlyphPointCollectionEnumeration(renderingEmSize, hintingEmSize,start,end)
            };
        }
    }
}

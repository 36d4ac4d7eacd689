/*
 * Carries one font's extraction result through IFontModel: the code-point-to-glyph map, the
 * typeface names and, per glyph index, that glyph's outline point lists; GlyphDeriver sets all
 * three together.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace FontReader.Model
{
    using Interface;
    public class FontModel : IFontModel
    {
        private IDictionary<int, ushort> _characterMap;
        private IEnumerable<string> _typefaceNames;
        private IDictionary<ushort, IEnumerable<PointCollection>> _glyphPointCollection;

        public IDictionary<int, ushort> CharacterMap { get => _characterMap; set => _characterMap = value; }

        public IEnumerable<string> TypefaceNames { get => _typefaceNames; set => _typefaceNames = value; }

        public IDictionary<ushort, IEnumerable<PointCollection>> GlyphPointCollection { get => _glyphPointCollection; set => _glyphPointCollection = value; }
    }
}

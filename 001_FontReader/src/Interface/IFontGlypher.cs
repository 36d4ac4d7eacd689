/*
 * Contract for loading a font file, optionally picking a typeface by face name, then reading its
 * character map and typeface names and extracting glyph outline points singly or in bulk into a
 * FontModel.
 */
using System.Collections.Generic;
using System.Windows.Media;
using FontReader.Model;

namespace FontReader.Interface
{
    public interface IFontGlypher
    {
        void LoadFont(string fontFilePath);
        void LoadFont(string fontFilePath,string typeFaceName);
        IDictionary<int,ushort> CharacterMap { get; }
        IEnumerable<string> TypefaceNames { get; }
        IEnumerable<PointCollection> GetGlyphPointCollectionEnumeration(ushort glyphIndex, double renderingEmSize, double hintingEmSize);
        FontModel GetFontGlyphs(double renderingEmSize, double hintingEmSize);
        FontModel GetFontGlyphs(double renderingEmSize, double hintingEmSize,int start,int end);        
        string GetFontName();

    }
}

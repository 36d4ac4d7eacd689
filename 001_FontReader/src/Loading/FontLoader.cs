/*
 * Loads the font families found at a location through WPF's Fonts.GetFontFamilies and keeps them
 * in _families, which every later query reads. Both GetGlyphTypeface overloads reload the families
 * from their location before choosing a typeface, so they also replace the state that GetFontName
 * and GetTypefaceNames read. The parameterless constructor leaves _families unset until a
 * GetGlyphTypeface call loads it.
 */
using System.Collections.Generic;
using System.Linq;

using System.Windows.Media;

namespace FontReader.Loading
{
    internal class FontLoader
    {
        private ICollection<FontFamily> _families;

        public FontLoader()
        {
        }

        public FontLoader(string location)
        {
            LoadFonts(location);
        }

        private void LoadFonts(string location)
        {
            _families = Fonts.GetFontFamilies(location);
        }

        internal string GetFontName()
        {
            // At least one family must be loaded: First throws on an empty collection.
            var fontFamily = _families.First();
            return fontFamily.FamilyNames.First().Value;
        }

        internal IEnumerable<string> GetTypefaceNames()
        {
            List<string> faceNames = new List<string>();
            foreach (var fontFamily in _families)
            {
                // Only the first typeface of each family is read, so the list has one name per
                // family; a family with Regular and Bold faces contributes just its first.
                var typeface = fontFamily.GetTypefaces().First();
                var faceName = typeface.FaceNames.First();
                faceNames.Add(faceName.Value);
            }

            return faceNames;
        }

        internal void GetGlyphTypeface(string location, out GlyphTypeface glyphTypeface)
        {
            LoadFonts(location);

            var availableFonts = GetTypefaceNames();

            // When any family exists, the first typeface of the first family is chosen; if
            // TryGetGlyphTypeface fails, the out value is null.
            if (availableFonts.Any())
            {
                var font = _families.First();
                var typeFace = font.GetTypefaces().First();

                glyphTypeface = typeFace.TryGetGlyphTypeface(out GlyphTypeface glyphTypeFace) ? glyphTypeFace : null;

            }
            else
            {
                glyphTypeface = null;
            }
        }

        /// <summary>
        /// Returns the first typeface, in any family, whose first face name matches exactly.
        /// Otherwise it falls back to the first typeface of the first family.
        /// </summary>
        internal void GetGlyphTypeface(string location, string typeFaceName, out GlyphTypeface glyphTypeface)
        {
            LoadFonts(location);

            glyphTypeface = null;
            ICollection<Typeface> typeFaceCollection;
            foreach (var family in _families)
            {
                // Writes each scanned family's base URI, baseline and names to the trace
                // listeners.
                System.Diagnostics.Trace.WriteLine($"{family.BaseUri} {family.Baseline} {family.FamilyNames}");
                typeFaceCollection = family.GetTypefaces();

                foreach (var typeface in typeFaceCollection)
                {
                    // Only a typeface's first face name is compared, and the match is exact and
                    // case-sensitive.
                    var facesName = typeface.FaceNames.First();
                    if (facesName.Value == typeFaceName)
                    {
                        glyphTypeface = typeface.TryGetGlyphTypeface(out GlyphTypeface glyphTypeFace) ? glyphTypeFace : null;
                        return;
                    }

                }
            }

            // With no families at all, glyphTypeface keeps the null set above.
            if (_families.Any())
            {
                var firstTypeface = _families.First().GetTypefaces().First();
                glyphTypeface = firstTypeface.TryGetGlyphTypeface(out GlyphTypeface glyphTypeFace) ? glyphTypeFace : null;
            }
        }

        /// <summary>
        /// Keys are Unicode code points and values are glyph indices. Several code points may map
        /// to the same glyph. A missing typeface gives null.
        /// </summary>
        internal IDictionary<int, ushort> GetCharactersMap(GlyphTypeface glyph)
        {
            return glyph?.CharacterToGlyphMap;
        }
    }
}

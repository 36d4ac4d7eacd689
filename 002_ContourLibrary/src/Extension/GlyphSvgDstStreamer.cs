/*
 * Extension helpers that turn glyph outlines into SVG text or DST stitches. The SVG methods write
 * into a MemoryStream through Vertices2SvgStream and read the result back as a string. The DST
 * methods look up the glyph for a code point, get its zigzags from GlyphZigzagifier at fixed
 * settings, and write them through DstFile with Y negated.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Media;
using ContourLibrary.Data;
using ContourLibrary.Glyph;
using ContourLibrary.SvgStream;
using Coord.CommonType;
using EmbroideryFile;
using Color = System.Drawing.Color;

namespace ContourLibrary.Extension
{
    public static class GlyphSvgDstStreamer
    {
        public static string GetGlyphSvgString(this IEnumerable<PointCollection> glyphPoints, int size)
        {
            // The WPF point collections are first copied into DoubleVertice lists, which is the
            // form Vertices2SvgStream takes.
            var list = glyphPoints.GetDoubleVerticeEnumeration();

            using (var stream = new MemoryStream())
            {
                var svgStream = new Vertices2SvgStream(stream, list, size);
                svgStream.WriteSvg();
                return svgStream.ReadSvgString();
            }
        }  

        public static string GetGlyphSvgStringFromDoubleVerticeEnumeration(this IEnumerable<IEnumerable<DoubleVertice>> glyphPoints, int size)
        {
            using (var stream = new MemoryStream())
            {
                var svgStream = new Vertices2SvgStream(stream, glyphPoints, size);
                // Unlike GetGlyphSvgString, this calls WriteSvg with size passed for both
                // dimensions.
                svgStream.WriteSvg(size, size);
                return svgStream.ReadSvgString();
            }
        }  

        /// <summary>
        /// Creates or truncates fileName and writes one glyph to it as DST. The code point must be
        /// a key in CharacterMap, and the design name is the code point in decimal, for example 65
        /// for 'A'.
        /// </summary>
        internal static void WriteZigzagifiedGlyph2DstStream(GlyphZigzagifier zigZagger, string fileName, int uniCode)
        {
            var dstFile = new DstFile
            {
                Design =
                {
                    DesignName = uniCode.ToString()
                }
            };
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                ushort glyphIndex = zigZagger.CharacterMap[uniCode];

                // As GetGlyphZigzags names them, the arguments 1000, 1000, 10 and 25 are the
                // rendering em size, the hinting em size, the zigzag step and the zigzag width.
                dstFile
                    .WriteStitchesToDstStream(GetCoordsBlockList(zigZagger.GetGlyphZigzags(glyphIndex, 1000, 1000, 10, 25), Color.BurlyWood), stream);
            }
        }

        /// <summary>
        /// Does the same as the file overload, but writes into the caller's stream and leaves it
        /// open.
        /// </summary>
        internal static void WriteZigzagifiedGlyph2DstStream(GlyphZigzagifier zigZagger, Stream dstStream, int uniCode)
        {
            var dstFile = new DstFile
                              {
                                  Design =
                                      {
                                          DesignName = uniCode.ToString()
                                      } 
                              };
            ushort glyphIndex = zigZagger.CharacterMap[uniCode];

            dstFile
                .WriteStitchesToDstStream(GetCoordsBlockList(zigZagger.GetGlyphZigzags(glyphIndex, 1000, 1000, 10, 25), Color.BurlyWood), dstStream);
        }

        private static List<CoordsBlock> GetCoordsBlockList(IEnumerable<IEnumerable<DoubleVertice>> polygons, Color color)
        {
            if (null == polygons) return null;
            
            var coordsBlockList = new List<CoordsBlock>();
            CoordsBlock coordsBlock;
            foreach(var polygon in polygons)
            {
                coordsBlock = new CoordsBlock();
                foreach(var vertice in polygon)
                {
                    // Truncation comes before negation: a Y of 40.6 becomes 40 and then -40, and
                    // an X of 12.9 becomes 12.
                    coordsBlock.Add(new Coords{X = (int)vertice.X, Y = -(int)vertice.Y});
                }
                coordsBlock.Color = color;
                coordsBlockList.Add(coordsBlock);
            }

            return coordsBlockList;
        }
    }
}

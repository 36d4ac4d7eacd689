/*
 * Writes one font glyph as SVG, DST or JSON, picking the glyph by Unicode code point through the
 * zigzagifier's CharacterMap. Each method gets zigzag vertex lists from
 * GlyphZigzagifier.GetGlyphZigzags and passes size as both em sizes. DST and JSON output go
 * through GetCoordsBlockList, which truncates to integers and flips Y only for DST.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ContourLibrary.Data;
using ContourLibrary.SvgStream;
using Coord.CommonType;
using EmbroideryFile;
using Newtonsoft.Json;

namespace ContourLibrary.Glyph
{
    public class GlyphStreamer
    {
        public void WriteZigzagifiedGlyph2SvgStream(GlyphZigzagifier zigZagger, string fileName, int uniCode, float size, int zigzagStep, int zigzagWidth)
        {
            // The file is created or truncated, and it is closed once the stream overload returns.
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                WriteZigzagifiedGlyph2SvgStream(zigZagger, stream, uniCode, size, zigzagStep, zigzagWidth);
            }
        }

        public void WriteZigzagifiedGlyph2SvgStream(GlyphZigzagifier zigZagger, Stream svgStream, int uniCode, float size, int zigzagStep, int zigzagWidth)
        {
            ushort glyphIndex = zigZagger.CharacterMap[uniCode];
            // size is truncated to int for the SVG, so 99.7 gives 99, while the zigzags use the
            // float value.
            var vertices2SvgStream = new Vertices2SvgStream(svgStream, zigZagger.GetGlyphZigzags(glyphIndex, size, size, zigzagStep, zigzagWidth), (int)size);

            vertices2SvgStream.WriteSvg();
        }

        /// <summary>
        /// The design name is the code point written in decimal.
        /// </summary>
        public void WriteZigzagifiedGlyph2DstStream(GlyphZigzagifier zigZagger, Stream dstStream, int uniCode, float size, int zigzagStep, int zigzagWidth)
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
                .WriteStitchesToDstStream(GetCoordsBlockList(zigZagger.GetGlyphZigzags(glyphIndex, size, size, zigzagStep, zigzagWidth), Color.BurlyWood, true), dstStream);
        }

        /// <summary>
        /// ToJsonCoords serializes the blocks, and WriteRaw writes that text with no JSON escaping
        /// added. The writer is flushed but not disposed, so the caller's stream stays open.
        /// </summary>
        public void WriteZigzagifiedGlyph2JsonStream(GlyphZigzagifier zigZagger, Stream stream, int uniCode, double size, int zigzagStep, int zigzagWidth)
        {
            ushort glyphIndex = zigZagger.CharacterMap[uniCode];
            var streamWriter = new StreamWriter(stream);
            var jsonTextWriter = new JsonTextWriter(streamWriter)
            {
                Formatting = Formatting.None
            };
            jsonTextWriter.WriteRaw(GetCoordsBlockList(zigZagger.GetGlyphZigzags(glyphIndex, size, size, zigzagStep, zigzagWidth), Color.FromArgb(0xFF, 0X00, 0XBF, 0XFF), false).ToJsonCoords());
            jsonTextWriter.Flush();
        }

        /// <summary>
        /// Makes one block per polygon. With verticalFlip set, Y is truncated and then negated, so
        /// 40.6 becomes -40; without it, 40.6 becomes 40. Null polygons give null.
        /// </summary>
        public List<CoordsBlock> GetCoordsBlockList(IEnumerable<IEnumerable<DoubleVertice>> polygons, Color color, bool verticalFlip)
        {
            if (null == polygons) return null;
            
            var coordsBlockList = new List<CoordsBlock>();
            CoordsBlock coordsBlock;
            foreach(var polygon in polygons)
            {
                coordsBlock = new CoordsBlock();
                coordsBlock.AddRange(polygon.Select(point => new Coords
                                                                 {
                                                                     X = (int)point.X,   
                                                                     Y = ((verticalFlip) ? -1 : 1) * (int)point.Y
                                                                 }));                
                coordsBlock.Color = color;
                coordsBlockList.Add(coordsBlock);
            }

            return coordsBlockList;
        }
    }
}

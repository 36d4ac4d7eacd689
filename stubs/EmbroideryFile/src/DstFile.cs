// Stands in for the outside library EmbroideryFile, which can't be had: only the members that
// ContourLibrary calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Coord.CommonType;

namespace EmbroideryFile
{
    /// <summary>
    /// Writes stitch blocks as a Tajima DST design: a 512-byte header, then one 3-byte record for
    /// each move, in the blocks' units of 0.1 mm.
    /// </summary>
    public class DstFile
    {
        private const int HeaderLength = 512;
        private const int MaxMove = 121;
        private const byte Stitch = 0x03;
        private const byte Jump = 0x83;
        private const byte ColorChange = 0xC3;

        /// <summary>
        /// The weights of DST's balanced ternary moves, with the byte and the bit of each weight's
        /// plus flag for X. Its minus flag is the next bit up, and Y mirrors X within the byte
        /// (bit 0 becomes bit 7).
        /// </summary>
        private static readonly int[] Weights = { 81, 27, 9, 3, 1 };
        private static readonly int[] WeightBytes = { 2, 1, 0, 1, 0 };
        private static readonly int[] WeightBits = { 2, 2, 2, 0, 0 };

        public DstDesign Design { get; } = new DstDesign();

        /// <summary>
        /// Each block is a jump to its first point and a stitch to each point after it; blocks of
        /// different colours are parted by a colour change. Moves longer than 121 units are split
        /// into several records. Null blocks write nothing. The stream is left open.
        /// </summary>
        public void WriteStitchesToDstStream(List<CoordsBlock> blocks, Stream stream)
        {
            if (null == blocks) return;

            var records = new List<byte[]>();
            int x = 0, y = 0, minX = 0, maxX = 0, minY = 0, maxY = 0, colorChanges = 0;
            CoordsBlock previousBlock = null;
            foreach (var block in blocks.Where(block => block.Count > 0))
            {
                if (previousBlock != null && previousBlock.Color != block.Color)
                {
                    records.Add(EncodeRecord(0, 0, ColorChange));
                    colorChanges++;
                }

                for (int i = 0; i < block.Count; i++)
                {
                    var point = block[i];
                    int dx = point.X - x, dy = point.Y - y;
                    int parts = Math.Max(1, (Math.Max(Math.Abs(dx), Math.Abs(dy)) + MaxMove - 1) / MaxMove);
                    for (int part = 1; part <= parts; part++)
                    {
                        records.Add(EncodeRecord(dx * part / parts - dx * (part - 1) / parts, dy * part / parts - dy * (part - 1) / parts, i == 0 ? Jump : Stitch));
                    }

                    x = point.X;
                    y = point.Y;
                    minX = Math.Min(minX, x);
                    maxX = Math.Max(maxX, x);
                    minY = Math.Min(minY, y);
                    maxY = Math.Max(maxY, y);
                }

                previousBlock = block;
            }

            var header = new StringBuilder()
                .Append("LA:").Append(Design.DesignName.PadRight(16).Substring(0, 16)).Append('\r')
                .AppendFormat("ST:{0,7}\r", records.Count)
                .AppendFormat("CO:{0,3}\r", colorChanges)
                .AppendFormat("+X:{0,5}\r-X:{1,5}\r+Y:{2,5}\r-Y:{3,5}\r", maxX, -minX, maxY, -minY)
                .AppendFormat("AX:{0}{1,5}\rAY:{2}{3,5}\r", x < 0 ? '-' : '+', Math.Abs(x), y < 0 ? '-' : '+', Math.Abs(y))
                .Append("MX:+    0\rMY:+    0\rPD:******\r\x1A")
                .ToString().PadRight(HeaderLength);

            var headerBytes = Encoding.ASCII.GetBytes(header);
            stream.Write(headerBytes, 0, headerBytes.Length);
            foreach (var record in records)
            {
                stream.Write(record, 0, record.Length);
            }

            stream.Write(new byte[] { 0x00, 0x00, 0xF3 }, 0, 3);
        }

        /// <summary>
        /// Encodes a move of at most 121 units on each axis; 5 is written as 9 - 3 - 1.
        /// </summary>
        private static byte[] EncodeRecord(int dx, int dy, byte flags)
        {
            var record = new byte[] { 0, 0, flags };
            for (int i = 0; i < Weights.Length; i++)
            {
                record[WeightBytes[i]] |= TakeWeight(ref dx, i, false);
                record[WeightBytes[i]] |= TakeWeight(ref dy, i, true);
            }

            return record;
        }

        /// <summary>
        /// Takes the weight off the rest of the move when the rest lies nearer to it than to 0, and
        /// gives the flag that says so.
        /// </summary>
        private static byte TakeWeight(ref int rest, int weightIndex, bool isY)
        {
            int weight = Weights[weightIndex], bit = WeightBits[weightIndex];
            if (rest > weight / 2)
            {
                rest -= weight;
            }
            else if (rest < -weight / 2)
            {
                rest += weight;
                bit++;
            }
            else
            {
                return 0;
            }

            return (byte)(1 << (isY ? 7 - bit : bit));
        }
    }
}

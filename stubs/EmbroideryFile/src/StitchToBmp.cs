// Stands in for the outside library EmbroideryFile, which can't be had: only the members that
// ContourLibrary calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Coord.CommonType;

namespace EmbroideryFile
{
    /// <summary>
    /// Draws stitch blocks as a PNG preview: each block as joined lines in its colour on a white
    /// square, in image coordinates, where y grows downwards.
    /// </summary>
    public class StitchToBmp
    {
        private readonly List<CoordsBlock> _blocks;
        private readonly int _size;

        public StitchToBmp(List<CoordsBlock> blocks, int size)
        {
            _blocks = blocks;
            _size = size;
        }

        /// <summary>
        /// The blocks are shifted and scaled by one factor to fill the image with their
        /// proportions kept.
        /// </summary>
        public void FillStreamWithPng(Stream stream)
        {
            var points = _blocks.SelectMany(block => block).ToList();
            int minX = points.Min(point => point.X), minY = points.Min(point => point.Y);
            int extent = Math.Max(points.Max(point => point.X) - minX, points.Max(point => point.Y) - minY);
            float scale = (_size - 1) / (float)Math.Max(extent, 1);

            using (var bitmap = new Bitmap(_size, _size))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                foreach (var block in _blocks.Where(block => block.Count > 1))
                {
                    using (var pen = new Pen(block.Color))
                    {
                        graphics.DrawLines(pen, block.Select(point => new PointF((point.X - minX) * scale, (point.Y - minY) * scale)).ToArray());
                    }
                }

                bitmap.Save(stream, ImageFormat.Png);
            }
        }
    }
}

/*
 * Polyline held as a list of Coords that also carries its drawing color, color-level index and two
 * flags used while writing PDF output.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Coord.CommonType
{
    /// <summary>CoordsBlock 由多个5点连续、颜色相同的多线段组成的折线</summary>
    public sealed class CoordsBlock : List<Coords>
    {
        /// <summary>为输出pdf时设置的辅助变量，为true时表示该多线段是从一个断点连续两行跳到另一个断点的，所以不能连续绘图</summary>
        public bool Jumped { get; set; }

        /// <summary>为输出pdf时设置的辅助变量，为true时表示所有要绘制的多线段全部绘完了，可以停止进一步读数据了</summary>
        public bool Stop { get; set; }

        /// <summary>绘制该折线所使用的颜色</summary>
        public Color Color { get; set; }

        /// <summary>该折线所属的的颜色级的索引</summary>
        public int colorIndex { get; set; }

        public CoordsBlock(Color color)
        {
            this.Color = color;
        }

        /// <summary>
        /// Leaves Color at its default empty value and colorIndex at zero, so callers must set both
        /// themselves.
        /// </summary>
        public CoordsBlock()
        {
        }
    }
}

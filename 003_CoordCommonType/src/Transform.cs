/*
 * Holds per-axis scale and translate lists; TopoJSON maps a quantized position to value times
 * scale plus translate.
 */
using System.Collections.Generic;

namespace Coord.CommonType
{
    public class Transform
    {
        public List<double> scale { get; set; }
        public List<double> translate { get; set; }
    }
}

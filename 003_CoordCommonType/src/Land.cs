/*
 * Type tag plus arcs held as three-level integer lists, nothing else.
 */
using System.Collections.Generic;

namespace Coord.CommonType
{
    public class Land
    {
        public string type { get; set; }
        public List<List<List<int>>> arcs { get; set; }
    }
}

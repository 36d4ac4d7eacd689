/*
 * Root shape following the TopoJSON layout: type, named objects, shared integer arcs and a
 * transform.
 */
using System.Collections.Generic;

namespace Coord.CommonType
{
    public class Topology
    {
        public string type { get; set; }
        public Objects objects { get; set; }
        public List<List<List<int>>> arcs { get; set; }
        public Transform transform { get; set; }
    }
}

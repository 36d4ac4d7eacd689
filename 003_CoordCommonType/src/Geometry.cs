/*
 * Geometry record whose arcs entries are untyped objects, so callers must check each entry's
 * runtime type.
 */
using System.Collections.Generic;

namespace Coord.CommonType
{
    public class Geometry
    {
        public string type { get; set; }
        public int id { get; set; }
        public List<List<object>> arcs { get; set; }
    }
}

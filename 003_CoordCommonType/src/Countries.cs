/*
 * Data shape with a type string, bounding-box numbers and a list of geometries.
 */
using System.Collections.Generic;

namespace Coord.CommonType
{
    public class Countries
    {
        public string type { get; set; }
        public List<double> bbox { get; set; }
        public List<Geometry> geometries { get; set; }
    }
}

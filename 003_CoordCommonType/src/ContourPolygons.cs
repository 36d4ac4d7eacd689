/*
 * Holds a list of vertex lists, created empty so callers can append without a null check.
 */
using System.Collections.Generic;
using ContourLibrary.Data;

namespace Coord.CommonType
{
    public class ContourPolygons
    {
        public List<List<DoubleVertice>> Polygons { get; set; }

        public ContourPolygons()
        {
            Polygons = new List<List<DoubleVertice>>();
        }
    }
}

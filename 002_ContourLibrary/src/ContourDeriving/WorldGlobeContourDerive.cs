/*
 * Reads a country's outline from a TopoJSON-shaped world file. The country name is looked up in a
 * tab-separated names file to get a numeric id, the JSON is parsed into a Topology, and the
 * geometry with that id is turned into vertex lists. GetCountryContourVertices runs these steps in
 * that order, and ZigzagifiedContourDerive passes the result on to its zigzag pipeline. GetContour
 * decodes arc indices, reversed arcs and quantized deltas, and GetIdNameValues splits one names
 * row into id and name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Coord.CommonType;
using ContourLibrary.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ContourLibrary.ContourDeriving
{
    public class WorldGlobeContourDerive: ZigzagifiedContourDerive
    {
        private const char Delimiter = '\t';

        /// <summary>
        /// Builds one vertex list for each arc index of the geometry whose id matches; arcs are not
        /// joined into rings. An id with no geometry gives an empty list, not null.
        /// </summary>
        public IEnumerable<IEnumerable<DoubleVertice>> GetContour(Topology topology, int id)
        {
            var polygons = new List<List<DoubleVertice>>();

            var countryContour = topology.objects.countries.geometries.FirstOrDefault(contour => contour.id == id);
            
            if (countryContour != null)
            {   
                var arcs = countryContour.arcs;
                foreach (var arc in arcs)
                {
                    // A MultiPolygon gives a list of arc indices for each ring, in place of an index.
                    foreach (var value in arc.SelectMany(entry => entry as JArray ?? new JArray(entry)))
                    {
                        var polygon = new List<DoubleVertice>();
                        var topologyArcs = topology.arcs;
                        // Index -3 selects arc 2, since ~-3 == 2, and that arc's points are
                        // reversed after decoding; index 2 selects arc 2 as stored.
                        var index = Convert.ToInt32(value);
                        // A negative index ~i stands for arc i walked backwards. A quantized file, one
                        // with a transform, stores each point as its change from the point before, in
                        // steps of transform.scale away from transform.translate.
                        var transform = topology.transform;
                        // x and y restart at zero for each arc because the deltas restart with
                        // every arc. With scale [0.01, 0.02] and translate [-180, -90], stored
                        // points [100, 200] then [3, -1] sum to (100, 200) and (103, 199), which
                        // give (-179, -86) and (-178.97, -86.02).
                        double x = 0, y = 0;
                        foreach (var arcValue in topologyArcs[index < 0 ? ~index : index])
                        {
                            x = transform == null ? arcValue[0] : x + arcValue[0];
                            y = transform == null ? arcValue[1] : y + arcValue[1];
                            polygon.Add(new DoubleVertice
                                            {
                                                X = transform == null ? x : x * transform.scale[0] + transform.translate[0],
                                                Y = transform == null ? y : y * transform.scale[1] + transform.translate[1]
                                            });
                        }                        
                        // Reversing comes after decoding because the deltas must be summed in
                        // their stored order.
                        if (index < 0) polygon.Reverse();
                        polygons.Add(polygon);
                    }
                }
            }
            return polygons;
        }

        /// <summary>
        /// Reads the names file line by line and returns the id of the first row whose name equals
        /// countryName exactly, using an ordinal, case-sensitive comparison. It returns 0 when no
        /// row matches.
        /// </summary>
        private int GetCountryIdByName(string countryName, string filePath)
        {
            using (var sr = File.OpenText(filePath))
            {
                while (!sr.EndOfStream)
                {
                    var row = sr.ReadLine();                    
                    var idName = GetIdNameValues(row);
                    if (countryName == idName[1])
                    {
                        return Convert.ToInt32(idName[0]);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Splits a row on the tab Delimiter into id and name and drops quote marks; inside quotes,
        /// a doubled quote yields one quote. Example: 12, a tab, then "A ""B""" gives "12" and A
        /// "B".
        /// </summary>
        private static string[] GetIdNameValues(string row)
        {
            var values = new string[2];
            var pos = 0;
            var sb = new StringBuilder();
            var len = row.Length;
            var inQuotes = false;
            var readQuoted = false;
            for (var i = 0; i < len; ++i)
            {
                var c = row[i];
                // A quote met inside quotes is held back through readQuoted. If the next character
                // is also a quote, one quote is appended; otherwise the held quote is dropped and
                // the next character is handled as usual.
                if (c == '"' && !readQuoted && inQuotes)
                    readQuoted = true;
                else if (c == '"' && inQuotes && readQuoted)
                {
                    sb.Append(c);
                    readQuoted = false;
                }
                else if (c == '"' && !inQuotes)
                    inQuotes = true;
                else
                {
                    if (c == '"' && inQuotes)
                        inQuotes = false;
                    else if (c == Delimiter)
                    {
                        values[pos++] = sb.ToString();
                        sb.Clear();
                    }
                    else
                        sb.Append(c);
                    if (readQuoted) readQuoted = false;
                }
            }
            // The text after the last tab becomes the final field. A row with no tab leaves
            // values[1] null, which never equals a non-blank name.
            values[pos] = sb.ToString();
            return values;
        }

        /// <summary>
        /// Reads the world file from filePath, and the list of names from
        /// world-110m-country-names.tsv in the same folder.
        /// </summary>
        protected override IEnumerable<IEnumerable<DoubleVertice>> GetCountryContourVertices(string countryName, string filePath)
        {
            Topology topology;
            using(var sr = File.OpenText(filePath))
            {
                var serializer = new JsonSerializer();
                
                topology = (Topology)serializer.Deserialize(sr, typeof (Topology));
            }

            return GetContour(topology, GetCountryIdByName(countryName, Path.Combine(Path.GetDirectoryName(filePath), "world-110m-country-names.tsv")));
        }
    }
}

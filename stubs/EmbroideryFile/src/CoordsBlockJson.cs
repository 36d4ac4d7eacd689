// Stands in for the outside library EmbroideryFile, which can't be had: only the members that
// ContourLibrary calls.
using System.Collections.Generic;
using System.Linq;
using Coord.CommonType;
using Newtonsoft.Json;

namespace EmbroideryFile
{
    /// <summary>
    /// Writes stitch blocks as JSON.
    /// </summary>
    public static class CoordsBlockJson
    {
        /// <summary>
        /// One object for each block, with its colour as #RRGGBB and its points in order, such as
        /// [{"Color":"#00BFFF","Coords":[{"X":0,"Y":5}]}].
        /// </summary>
        public static string ToJsonCoords(this List<CoordsBlock> blocks)
        {
            return JsonConvert.SerializeObject(blocks.Select(block => new
            {
                Color = string.Format("#{0:X2}{1:X2}{2:X2}", block.Color.R, block.Color.G, block.Color.B),
                Coords = block
            }));
        }
    }
}

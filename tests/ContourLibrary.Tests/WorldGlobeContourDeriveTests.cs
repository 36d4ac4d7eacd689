/*
 * Checks WorldGlobeContourDerive on small TopoJSON topologies: a country name is looked up in a
 * tab-separated file of ids and names beside the JSON file, and the arcs of that id are fitted
 * into 1000. GetContour is also tested directly on a quantized topology with a reversed arc.
 */
using System.Linq;
using ContourLibrary.ContourDeriving;
using Coord.CommonType;
using Newtonsoft.Json;
using Xunit;

namespace ContourLibrary.Tests
{
    public class WorldGlobeContourDeriveTests
    {
        private const string WorldJson =
            "{\"type\":\"Topology\",\"objects\":{\"countries\":{\"type\":\"GeometryCollection\",\"geometries\":[" +
            "{\"type\":\"Polygon\",\"id\":8,\"arcs\":[[2]]}," +
            "{\"type\":\"Polygon\",\"id\":4,\"arcs\":[[0,1]]}]}}," +
            "\"arcs\":[[[0,0],[100,0],[100,50],[0,50],[0,0]],[[200,0],[300,0],[300,50],[200,50],[200,0]],[[0,0],[40,0],[20,30],[0,0]]]}";

        private const string CountryNames = "id\tname\n8\tBetaland\n4\t\"Alpha \"\"Twin\"\" Isles\"\n";

        [Fact]
        public void GetZigzagVerticesByCountryName_ZigzagsTheArcsOfTheListedCountry()
        {
            // Both files go into one folder and the JSON comes first, so the path given is
            // world.json and the names file lies beside it.
            var filePath = TestShapes.WriteFiles("world.json", WorldJson, "world-110m-country-names.tsv", CountryNames);

            // In the names file this name is quoted with doubled quote marks, so it must be
            // unquoted to match; its id 4 uses arcs 0 and 1.
            var paths = new WorldGlobeContourDerive().GetZigzagVerticesByCountryName("Alpha \"Twin\" Isles", filePath).ToList();

            // Two arcs, 0 to 100 and 200 to 300, scaled by 1000 / 300.
            Assert.Equal(2, paths.Count);
            Assert.InRange(paths[0].Min(point => point.X), -12.5, 12.5);
            // 100 times 1000 / 300 gives 333.3, and 200 gives 666.7; the height of 50 scales to
            // only 166.7, so X sets the factor.
            Assert.InRange(paths[0].Max(point => point.X), 333.3 - 12.5, 333.4 + 12.5);
            Assert.InRange(paths[1].Min(point => point.X), 666.6 - 12.5, 666.7 + 12.5);
            Assert.InRange(paths[1].Max(point => point.X), 987.5, 1012.5);
        }

        [Fact]
        public void GetContour_DecodesAQuantizedFileAndReadsReversedArcsOfAMultiPolygon()
        {
            // Each point is the running sum of deltas times the scale plus the translate: arc 0
            // sums to (0,0), (200,0), (200,100), which gives (-180.5,-85.25), (-80.5,-85.25),
            // (-80.5,-60.25). Under TopoJSON, index -1 stands for arc 0 walked backwards.
            var topology = JsonConvert.DeserializeObject<Topology>(
                "{\"type\":\"Topology\",\"transform\":{\"scale\":[0.5,0.25],\"translate\":[-180.5,-85.25]}," +
                "\"objects\":{\"countries\":{\"type\":\"GeometryCollection\",\"geometries\":[" +
                "{\"type\":\"MultiPolygon\",\"id\":4,\"arcs\":[[[-1]],[[1]]]}]}}," +
                "\"arcs\":[[[0,0],[200,0],[0,100]],[[10,10],[2,0]]]}");

            // GetContour takes the country id, not a name.
            var polygons = new WorldGlobeContourDerive().GetContour(topology, 4).Select(polygon => polygon.ToList()).ToList();

            // Arc 0 walked backwards, then arc 1; each point is the sum of the deltas so far.
            Assert.Equal(2, polygons.Count);
            Assert.Equal(TestShapes.Ring(-80.5, -60.25, -80.5, -85.25, -180.5, -85.25), polygons[0]);
            // Arc 1 sums to (10,10) and (12,10), which gives x 5 - 180.5 = -175.5 and 6 - 180.5 =
            // -174.5, and y 2.5 - 85.25 = -82.75.
            Assert.Equal(TestShapes.Ring(-175.5, -82.75, -174.5, -82.75), polygons[1]);
        }

        [Fact]
        public void GetZigzagVerticesByCountryName_GivesNoPolygonForAnUnlistedName()
        {
            var filePath = TestShapes.WriteFiles("world.json", WorldJson, "world-110m-country-names.tsv", CountryNames);

            // Unlike PlainMapContourDerive, an unlisted name gives an empty sequence, not null;
            // Assert.Empty fails on null.
            Assert.Empty(new WorldGlobeContourDerive().GetZigzagVerticesByCountryName("Atlantis", filePath));
        }
    }
}

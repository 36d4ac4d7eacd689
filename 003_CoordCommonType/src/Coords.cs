/*
 * Mutable integer X and Y pair; both values default to zero.
 */
namespace Coord.CommonType
{
    public class Coords
    {
        public int X { get; set; }
        public int Y { get; set; }

        public Coords()
        {
        }
    }
}

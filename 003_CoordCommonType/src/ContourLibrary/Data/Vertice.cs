/*
 * Mutable integer X and Y pair, both zero after the parameterless constructor.
 */
namespace ContourLibrary.Data
{
    public class Vertice
    {
        public int X { get; set; }
        public int Y { get; set; }

        public Vertice()
        {
        }
    }
}

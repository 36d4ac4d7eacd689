/*
 * Container grouping one Land object and one Countries object.
 */
namespace Coord.CommonType
{
    public class Objects
    {
        public Land land { get; set; }
        public Countries countries { get; set; }
    }
}

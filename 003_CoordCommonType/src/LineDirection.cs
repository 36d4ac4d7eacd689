/*
 * Four diagonal directions, each combining up or down with right or left.
 */
namespace Coord.CommonType
{
    public enum LineDirection
    {
        UpRight,
        UpLeft,
        DownLeft,
        DownRight
    }
}

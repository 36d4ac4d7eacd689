namespace ContourLibrary.Data
{
    /// <summary>
    /// Point with double coordinates; two vertices with the same X and Y are equal, so coincident
    /// points can be found with Equals.
    /// </summary>
    public class DoubleVertice
    {
        public double X { get; set; }
        public double Y { get; set; }

        public override bool Equals(object obj)
        {
            return obj is DoubleVertice other && X == other.X && Y == other.Y;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397);
        }
    }
}

namespace GalvoVio
{
    /// <summary>
    /// A pair of ints, such as two indices.
    /// </summary>
    public struct Vector2Int
    {
        public int X;
        public int Y;

        public Vector2Int(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}

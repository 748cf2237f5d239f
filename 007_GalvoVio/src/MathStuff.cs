using Microsoft.Xna.Framework;

namespace GalvoVio
{
    public class MathStuff
    {
        /// <summary>
        /// Whether Point lies in the Width·Scale by Height·Scale box at Location, centred on it
        /// when Centred, else with Location as its top left corner. Edges count as inside.
        /// </summary>
        public static bool CheckPointCollision(bool Centred, Vector2 Location, float Scale, float Width, float Height, Vector2 Point)
        {
            Vector2 size = new Vector2(Width, Height) * Scale;
            Vector2 topleft = Centred ? Location - size * 0.5f : Location;
            return Point.X >= topleft.X && Point.X <= topleft.X + size.X && Point.Y >= topleft.Y && Point.Y <= topleft.Y + size.Y;
        }
    }
}

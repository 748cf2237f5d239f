/*
 * Four directions, left, right, up and down, as values 0 to 3.
 */
namespace GalvoVio.Texture
{
    public enum PixelDirection
    {
        Left_TrackFromLeftTowardImageCenter,
        Right,
        Up,
        Down
    }
}

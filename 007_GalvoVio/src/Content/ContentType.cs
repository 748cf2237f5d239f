/*
 * Kinds of content asset: songs, sound effects and 2D textures.
 */
namespace GalvoVio.Content
{
    public enum ContentType
    {
        _Song,
        _SoundEffect,
        _Texture2D
    }
}

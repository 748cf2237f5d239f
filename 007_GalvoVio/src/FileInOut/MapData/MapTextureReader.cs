/*
 * Copies a texture's pixels into a static Color array; only the first reader constructed fills it,
 * and later readers leave the existing data as it is.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalvoVio.FileInOut.MapData
{
    class MapTextureReader
    {
        private static Color[] MapData;

        public MapTextureReader(Texture2D MapDataImage)
        {
            if (MapData == null)
            {
                MapData = new Color[MapDataImage.Width * MapDataImage.Height];
                MapDataImage.GetData(MapData);
            }
        }
    }
}

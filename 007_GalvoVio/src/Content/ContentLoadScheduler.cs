/*
 * Runs queued asset loads one at a time, in the order they were added. AddContent appends an entry
 * and calls DoLoad. When the shared busy flag is clear, DoLoad sets it, takes the oldest entry and
 * starts it with LoadAssetComplete as the callback. That callback clears the flag and calls DoLoad
 * again until the queue is empty. The container classes are the objects an entry writes its loaded
 * asset into.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace GalvoVio.Content
{
    public class ContentLoadScheduler
    {
        public delegate void Del_LoadComplete();

        private static bool IsCurrentlyLoading = false;
        private static List<ContentLoaderEntry> contentstilltoload = new List<ContentLoaderEntry>();

        internal static void LoadContent()
        {            
           
        }

        public static void AddContent(ContentLoaderEntry contentLoaderEntry)
        {
            contentstilltoload.Add(contentLoaderEntry);
            DoLoad();
        }

        internal static void LoadAssetComplete()
        {
            IsCurrentlyLoading = false;
            DoLoad();
        }

        internal static void DoLoad()
        {
            if (contentstilltoload.Count > 0)
            {
                if (!IsCurrentlyLoading)
                {
                    IsCurrentlyLoading = true;                    

                    ContentLoaderEntry ContentToLoad = contentstilltoload[0];
                    // Removing the entry before loading it means the reentrant DoLoad, called from
                    // the callback, sees only the entries still waiting.
                    contentstilltoload.RemoveAt(0);

                    ContentToLoad.DoLoad(new Del_LoadComplete(LoadAssetComplete));
                }
            }
        }
    }

    public class SongContainer
    {
        public Song song;
    }

    public class SoundEffectContainer
    {
        public SoundEffect soundeffect;
    }

    public class TextureContainer
    {
        public Texture2D ThisTexture;
    }
}

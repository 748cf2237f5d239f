/*
 * Describes one pending asset load: a content manager, a path, an asset kind and the container
 * that receives the result. Each constructor sets the kind and fills only the matching container
 * field, so the other two stay null. DoLoad picks the branch for the kind, loads the asset with
 * ContentManager.Load of that type, stores it in the container and then calls the delegate it was
 * given.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GalvoVio.Content
{
    public class ContentLoaderEntry
    {
        ContentManager ref_contentmanager;
        string FullPath;
        ContentType Contenttype;

        SongContainer ref_ThisSong;
        TextureContainer ref_ThisTexture;
        SoundEffectContainer ref_soundeffect;

        ContentLoadScheduler.Del_LoadComplete TryNextLoadDelegate;

        public ContentLoaderEntry(ContentManager _ref_contentmanager, string _FullPath, ref SongContainer _ref_ThisSong)
        {
            ref_contentmanager = _ref_contentmanager;
            FullPath = _FullPath;
            Contenttype = ContentType._Song;
            ref_ThisSong = _ref_ThisSong;
        }
        public ContentLoaderEntry(ContentManager _ref_contentmanager, string _FullPath, ref TextureContainer _ref_ThisTexture)
        {
            ref_contentmanager = _ref_contentmanager;
            FullPath = _FullPath;
            Contenttype = ContentType._Texture2D;
            ref_ThisTexture = _ref_ThisTexture;
        }
        public ContentLoaderEntry(ContentManager _ref_contentmanager, string _FullPath, ref SoundEffectContainer _ref_soundeffect)
        {
            ref_contentmanager = _ref_contentmanager;
            FullPath = _FullPath;
            Contenttype = ContentType._SoundEffect;
            ref_soundeffect = _ref_soundeffect;
        }

        /// <summary>
        /// The scheduler passes in its completion handler, which starts the next queued load within
        /// this call, so a run of loads chains through nested calls.
        /// </summary>
        public void DoLoad(ContentLoadScheduler.Del_LoadComplete TryNextLoadDelegate)
        {
            if (Contenttype == ContentType._Song)
            {
                ref_ThisSong.song = ref_contentmanager.Load<Microsoft.Xna.Framework.Media.Song>(FullPath);
            }
            else if (Contenttype == ContentType._SoundEffect)
            {
                ref_soundeffect.soundeffect = ref_contentmanager.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(FullPath);
            }
            else if (Contenttype == ContentType._Texture2D)
            {
                ref_ThisTexture.ThisTexture = ref_contentmanager.Load<Texture2D>(FullPath);
            }

            // This line is reached only after Load returns; an exception from Load leaves the
            // method before the callback runs.
            TryNextLoadDelegate();
        }
    }
}

/*
 * Keeps captured textures in a list keyed by reference name, with at most one entry per name since
 * entries arrive only through AddNewScreenShot. Adding replaces an entry with the same name
 * instead of appending. Lookups scan from the newest entry and can remove what they return.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace BrasaVel.ScreenGrab
{    
    class ScreenShotPack
    {
        List<ScreenShot> screenshots;
        public ScreenShotPack()
        {
            screenshots = new List<ScreenShot>();
        }

        public bool HasThisShot(string ReferenceName)
        {
            for (int i = screenshots.Count-1; i > -1;i--)            
            {
                if (screenshots[i].ReferenceName == ReferenceName)
                {
                    return true;
                }
            }
            return false;
        }


        public Texture2D GetSCreenShot(out bool FoundThisShot, string ReferenceName,bool DeleteAfterRetrieval = false)
        {
            // Preset to true so each return inside the loop reports a hit; only falling out of the
            // loop sets it to false.
            FoundThisShot = true;
            for (int i = screenshots.Count - 1; i > -1; i--)
            {
                if (screenshots[i].ReferenceName == ReferenceName)
                {
                    if (DeleteAfterRetrieval)
                    {
                        Texture2D returntexture = screenshots[i].texture;
                        screenshots.RemoveAt(i);
                        return returntexture;
                    }
                    return screenshots[i].texture;
                }
            }
            FoundThisShot = false;
            return null;
        }


        public void AddNewScreenShot(Texture2D Image, string NextShotName, bool NextScreenShotWillSave)
        {           
            ScreenShot newshot = new ScreenShot(Image, NextShotName, NextScreenShotWillSave);
            bool FoundMatch = false;
            for (int i = 0; i < screenshots.Count; i++)
            {
                if (screenshots[i].ReferenceName == NextShotName)
                {
                    // Replaces the old entry without disposing its texture; the loop keeps going
                    // and replaces any further entries of the same name too.
                    screenshots[i] = newshot;
                    FoundMatch = true;
                }
            }

            if (!FoundMatch)
            {
                screenshots.Add(newshot);
                
            }
            
        }
    }
}

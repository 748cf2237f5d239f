/*
 * Holds the achievement statuses for one social type and saves or loads them in two formats,
 * GalvoVio and System.IO binary. Both use the same layout: type as an int, the count, then each
 * status in order. The load methods read back in exactly that order. Data saved before version 2
 * stored a deprecated social type value, which is converted on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spring.Comms;

namespace BrasaVel.User.Cheevs
{
    class AchievementHolder
    {
        public SocialType socialtype;
        public List<AchievementStatus> achievements;

        public AchievementHolder(SocialType _socialtype)
        {
            achievements = new List<AchievementStatus>();
            socialtype = _socialtype;
        }

        public void SaveAchievementHolder(GalvoVio.Writer writer)
        {
            // Both ints use the key "a", so only their order tells them apart.
            // LoadAchievementHolder reads them back in this order.
            writer.WriteInt("a", (int)socialtype);
            writer.WriteInt("a", achievements.Count);
            for (int i = 0; i < achievements.Count; i++)
            {
                achievements[i].SaveAchievementStatus(writer);
            }
        }
        public void SaveAchievementHolder(System.IO.BinaryWriter binarywriter)
        {
            // Same field order as the GalvoVio version, without keys.
            binarywriter.Write((int)socialtype);
            binarywriter.Write(achievements.Count);
            for (int i = 0; i < achievements.Count; i++)
            {
                achievements[i].SaveAchievementStatus(binarywriter);
            }
        }
        public void LoadAchievementHolder(GalvoVio.Reader reader, int VersionNumberForLoad)
        {
            int temp = 0;
            reader.ReadInt("a", ref temp);
            // Versions below 2 stored the deprecated enum. For example, version 1 goes through
            // GetSocialManager_SocialType_DeprecateToSocialType, while version 2 casts directly.
            if (VersionNumberForLoad < 2)
            {
                socialtype = SocialPair.GetSocialManager_SocialType_DeprecateToSocialType((SocialManager_SocialType_Deprecate)temp);
            }
            else
            {
                socialtype = (SocialType)temp;
            }
            
            reader.ReadInt("a", ref temp);
            // Replacing the list means loading discards any statuses already held.
            achievements = new List<AchievementStatus>();
            for (int i = 0; i < temp; i++)
            {
                AchievementStatus cheev = new AchievementStatus();
                cheev.LoadAchievementStatus(reader);
                achievements.Add(cheev);
            }
        }
        public void LoadAchievementHolder(System.IO.BinaryReader binaryreader, int VersionNumberForLoad)
        {
            int temp = 0;
            // The same temp first holds the stored type and then, below, the achievement count
            // that bounds the loop.
            temp = binaryreader.ReadInt32();
            if (VersionNumberForLoad < 2)
            {
                socialtype = SocialPair.GetSocialManager_SocialType_DeprecateToSocialType((SocialManager_SocialType_Deprecate)temp);
            }
            else
            {
                socialtype = (SocialType)temp;
            }
            
            temp = binaryreader.ReadInt32();
            achievements = new List<AchievementStatus>();
            for (int i = 0; i < temp; i++)
            {
                AchievementStatus cheev = new AchievementStatus();
                cheev.LoadAchievementStatus(binaryreader);
                achievements.Add(cheev);
            }
        }
    }
}

/*
 * Marks the user's display name for re-upload by clearing DisplayNameHasBeenUploadedToServer, but
 * only when the user has a Pix social pair. An existing non-empty primary name is kept. Otherwise
 * each available pair with a non-empty display name is written to the primary in turn, so the last
 * such name remains. With no named pair, nothing changes.
 */
using System.Collections.Generic;

namespace BrasaVel.Helpers
{
    internal class ForceDIsplayNameCheck
    {
        internal static void ForceUploadDisplayName(UserData User)
        {
            bool b;
            var p = User.socialpaircontainer.GetThisSocialPair(Spring.Comms.SocialType.Pix, out b);

            if (b == false)
            {
                return;
            }

            // Have a primary display name
            if (User.socialpaircontainer.PrimaryDisplayName != null
                && User.socialpaircontainer.PrimaryDisplayName.Length > 0)
            {
                User.socialpaircontainer.DisplayNameHasBeenUploadedToServer = false;
                return;
            }

            // No primary display name, try find another name
            List<SocialPair> secondarypairs = User.socialpaircontainer.GetAllAvaialbleSocialPairs();

            for (var i = 0; i < secondarypairs.Count; i++)
            {
                var name = secondarypairs[i].GetDisplayName();

                if (name == null || name.Length == 0)
                {
                    continue;
                }

                User.socialpaircontainer.PrimaryDisplayName = name;
                User.socialpaircontainer.DisplayNameHasBeenUploadedToServer = false;
            }
        }
    }
}

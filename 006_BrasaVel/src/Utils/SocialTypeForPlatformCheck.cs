/*
 * Says whether a social type goes on the update list: only SocialType.PIXBOX returns true.
 */
using Spring.Comms;


namespace BrasaVel.Utils
{
    class SocialTypeForPlatformCheck
    {
        internal static bool ShouldThisSocialTypeBeAddedToUpdateList(SocialType socialtype)
        {
            if (socialtype == SocialType.PIXBOX)
            {
                return true;
            }

            return false;
        }
    }
}

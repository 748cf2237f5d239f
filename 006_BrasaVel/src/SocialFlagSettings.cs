/*
 * Holds one internal static switch, RunTests, which starts false.
 */
using Spring;

namespace BrasaVel
{
    class SocialFlagSettings
    {
        internal static bool RunTests = false;
    }
}

/*
 * Holds one static switch, RunTests, which starts off false.
 */
namespace BrasaVel {
    internal class SocialFlagSettings {
        internal static bool RunTests = false;
    }
}

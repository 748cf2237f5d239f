/*
 * Declares a public class that has no members or behavior.
 */
using Spring;

namespace BrasaVel
{
    public class SocialInitialization
    {
    }
}

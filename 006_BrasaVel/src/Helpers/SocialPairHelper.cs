/*
 * Declares an internal helper class with no fields or methods.
 */
using BrasaVel;

namespace BrasaVel.Helpers
{
    class SocialPairHelper
    {
    }
}

/*
 * Holds no state and has only an empty constructor.
 */
using Android.Content;

namespace BrasaVel.Share
{
    class AndroidImageShare
    {
        public AndroidImageShare()
        {
        }
    }
}

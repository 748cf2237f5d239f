/*
 * Declares an empty class with only a parameterless constructor.
 */
using Spring.Comms;

namespace BrasaVel.ScreenGrab
{
    public class ScreenGrabiOS
    {
        public ScreenGrabiOS()
        {
        }
    }
}

/*
 * Declares an internal class with only an empty constructor and no state.
 */
using Spring.Data;
using Spring.Comms;
using Newtonsoft.Json;
using BrasaVel.SocialPlatforms;
using BrasaVel.Achievements;

namespace BrasaVel.Events
{
    class EventsHolder
    {
        public EventsHolder()
        {
         
        }
    }
}

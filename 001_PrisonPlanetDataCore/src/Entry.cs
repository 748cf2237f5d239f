/*
 * Declares an empty class whose type is used to locate this assembly.
 */
using Spring.DataBinding;

namespace PrisonPlanet.Data.Core
{
    public class Entry
    {

        public static void InitializeDataAndWorkers()
        {}
    }
}

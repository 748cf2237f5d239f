/*
 * Initializes the serializer managers, then dumps the serializable classes found in the assembly
 * containing Entry.
 */
using Spring.DataBinding;
using Spring.DataBinding.Workers;

namespace PrisonPlanet.Data.Core
{
    class Program
    {
        static void Main(string[] args)
        {
            InternalSpringDataSerializer.InitializeManagers();
            // Entry is referenced here only to find its containing assembly.
            BindLib.DumpSerializableClass(System.Reflection.Assembly.GetAssembly(typeof(Entry)));
        }
    }
}

/*
 * Sets up the serializer managers, then dumps the serializable classes found in the assembly that
 * holds Entry.
 */
using Spring.DataBinding;
using Spring.DataBinding.Workers;
using System.Reflection;

namespace Spring.Data.Core
{
    class Program
    {
        static void Main(string[] args)
        {
            InternalSpringDataSerializer.InitializeManagers();
            BindLib.DumpSerializableClass(Assembly.GetAssembly(typeof(Entry)));
        }
    }
}

/*
 * Two nested types: SerializerBenchmarkParent_CLASS holds a string, an int array, an int, a bool
 * and a KLASS reference to SerializerBenchmark_CLASS, which holds a float and a string array.
 * Neither has the Preserve attribute.
 */
using Spring.DataBinding;
namespace Spring.DataBinding
{
	namespace Data
	{
		[SerializableClass]
		public class SerializerBenchmark_CLASS : Spring.DataBinding.BaseSerializableData
		{
			public float THEDATATOUSE;
			public string[] STRINGINT;
		}
		[SerializableClass]
		public class SerializerBenchmarkParent_CLASS : Spring.DataBinding.BaseSerializableData
		{
			public string THEDATATOPUT;
			public int[] ARRAYINT;
			public int WHATMOREDATA;
			public bool KKNBCCB;
			public Spring.DataBinding.Data.SerializerBenchmark_CLASS KLASS;
		}
	}
}

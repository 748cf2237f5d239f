using Spring.DataBinding;
using System;
namespace Spring.DataBinding
{
	namespace Data
	{
		/// <summary>
		/// All three categories are strings that default to null.
		/// </summary>
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Get_GameRegionVersion : Spring.DataBinding.BaseSerializableData // get the version of the whole game of a particular region
		{
				public string GC; // game category
				public string RC; // region category
				public string DC; // device category
		}
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Get_GameRegionVersionResponse : Spring.DataBinding.BaseSerializableData
		{
			/// <summary>
			/// The version is a string, not a number.
			/// </summary>
			public string V;
		}
	}
}

/*
 * Response holding one DateTime, DTIME, which is DateTime.MinValue until set, since DateTime is a
 * struct.
 */
using Spring.DataBinding;
using System;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class GetDateFromServer_Response : Spring.DataBinding.BaseSerializableData
		{
			public DateTime DTIME;
		}
	}
}

/*
 * Record with an SCOMMKEY string and GenerateSessionUID, which returns a fresh random GUID string
 * on each call and leaves SCOMMKEY unchanged.
 */
using Spring.DataBinding;
using System;
namespace Spring.DataBinding
{
	namespace Data
	{
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class Session : Spring.DataBinding.BaseSerializableData
		{
			public string SCOMMKEY;

			public string GenerateSessionUID()
			{
				return Guid.NewGuid ().ToString();
			}
		}
	}
}

/*
 * Serializable data whose single bool is an auto-property rather than a public field.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class CloudSaveOnServerResponse : BaseSerializableData
	{
		public bool s { get; set;}
	}
}

/*
 * Serializable data with an int socialtype plus pixid and savedata strings.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class CloudSaveOnServer : BaseSerializableData
	{
		public int socialtype;
		public string pixid;
		public string savedata;
	}
}

/*
 * Serializable data with the socialtype and pixid fields of CloudSaveOnServer, without savedata.
 */
namespace Spring.DataBinding.Data
{
	[SerializableClass]
	public class GetCloudSaveFromServer : BaseSerializableData
	{
		public int socialtype;
		public string pixid;
	}
}

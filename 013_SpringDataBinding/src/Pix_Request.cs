/*
 * Declares three small records with no base class or Preserve attribute, AltPixMSG, MSGIDPair and
 * MSGStatus, together with the SendPixBoxConvoPack request.
 */
using Spring.DataBinding;
using System.Collections.Generic;
namespace Spring.DataBinding
{
	namespace Data
	{
		[SerializableClass]
		public class AltPixMSG
		{
			public string MP;
			public string MID;
		}
		[SerializableClass]
		public class MSGIDPair
		{
			public string OPPID; //old
			public string NPPID; //new
		}
		[SerializableClass]
		public class MSGStatus
		{
			public bool READ;
			public bool RECV;
			public string MID;
			public string SID;
		}
		/// <summary>
		/// Bundles a PID and CID with MFOID and RECID string lists and PMSGS and MST PixPackage
		/// lists; the response's MST holds MSGStatus items instead.
		/// </summary>
		[Android.Runtime.Preserve(AllMembers = true)]
		[SerializableClass]
		public class SendPixBoxConvoPack : Spring.DataBinding.BaseSerializableData
		{
			public string PID;
			public string CID;
			public List<string> MFOID;
			public List<Spring.DataBinding.Data.PixPackage> PMSGS;
			public List<string> RECID;
			public List<Spring.DataBinding.Data.PixPackage> MST;
		}
	}
}

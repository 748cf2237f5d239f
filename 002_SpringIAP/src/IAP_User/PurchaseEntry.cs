/*
 * Represents one purchase as a string array indexed by PurchaseDataType, together with the
 * platform it belongs to and a count of validation attempts. Entries are built from the platform's
 * raw strings or read back from either save format. Two equality checks serve the set lookups: one
 * compares identifier and receipt, the other also compares platform.
 */
using System;
using GalvoVio;
using System.IO;
namespace SpringIAP.IAP_User
{
	public enum PurchaseDataType
	{
		PurchaseIdentifier,	// this is the productKey for Google and Product Identifier for Apple
		RecieptID, 			// for google this is the orderID (which is not reallty required) and Apple (base 64 encoded receipt)
		PurchaseToken, 		// for google only - this is the purchase token - 
		
		/// <summary>
		/// Count (3) sizes PurchaseData for new entries and is written as each entry's string
		/// count.
		/// </summary>
		Count
	}

    public class PurchaseEntry
    {
        #region save/load member varialbes
        // new variables added should be saved on saveData, loaded on LoadData
        public GalvoVio.PlatformName platform;
        /// <summary>
        /// Raised by failed validations. It is not written by either save format, so it starts
        /// again at zero after loading.
        /// </summary>
        public int AttemptsToVallidate;

        public string[] PurchaseData;
		
        #endregion

        public PurchaseEntry(string[] data)
        {
            // Each new entry is stamped with the platform active at creation.
            platform = GalvoVio.Flags.GetActivePlatform();
            PurchaseData = new string[(int)PurchaseDataType.Count];
            PurchaseData[(int)PurchaseDataType.PurchaseIdentifier] = data[(int)PurchaseDataType.PurchaseIdentifier];
            PurchaseData[(int)PurchaseDataType.RecieptID] = data[(int)PurchaseDataType.RecieptID];
            // An array of exactly two strings reaches this throw; shorter arrays fail earlier, on
            // the index reads above.
            if (data.Length < (int)PurchaseDataType.Count)
                throw new Exception("Purchase token not passed in! Google needs it");
            PurchaseData[(int)PurchaseDataType.PurchaseToken] = data[(int)PurchaseDataType.PurchaseToken];
        }
        public PurchaseEntry(GalvoVio.Reader reader)
        {
            // LoadThisPurchaseEntry overwrites this with the saved platform.
            platform = GalvoVio.Flags.GetActivePlatform();
            LoadThisPurchaseEntry(reader);
        }
        public PurchaseEntry(BinaryReader reader)
        {
            platform = GalvoVio.Flags.GetActivePlatform();
            LoadThisPurchaseEntry(reader);
        }

		public string GetIdentifier()
		{
            return PurchaseData[(int)PurchaseDataType.PurchaseIdentifier];
		}
		public string GetReceipt()
		{
            return PurchaseData[(int)PurchaseDataType.RecieptID]; 
		}
		
        /// <summary>
        /// Ignores platform, unlike the overload below; string == compares contents, not
        /// references.
        /// </summary>
        public bool CheckDuplicate(string _Identifier, string _Reciept)
        {
            
            return ((PurchaseData[(int)PurchaseDataType.PurchaseIdentifier] == _Identifier) && (PurchaseData[(int)PurchaseDataType.RecieptID] == _Reciept));
        }
        public bool CheckDuplicate(PurchaseEntry entry)
        {
            // Also requires the same platform, so the same identifier and receipt on two platforms
            // count as different entries.
            return ((PurchaseData[(int)PurchaseDataType.PurchaseIdentifier] == entry.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier]) && (PurchaseData[(int)PurchaseDataType.RecieptID] == entry.PurchaseData[(int)PurchaseDataType.RecieptID]) && platform == entry.platform);
        }
	
#region save/sload
       
        public void SaveThisPurchaseEntry(GalvoVio.Writer writer)
        {
            writer.WriteInt("s", (int)platform);
            // Writes the count that the loader reads back to size the array.
            writer.WriteInt("s", (int)PurchaseDataType.Count);
			for(int i=0; i < PurchaseData.Length;++i)
			{
				writer.WriteString("s", PurchaseData[i]);
			}
        }
        public void SaveThisPurchaseEntry(BinaryWriter binarywriter)
        {
            binarywriter.Write((int)platform);
            binarywriter.Write((int)PurchaseDataType.Count);
            for (int i = 0; i < PurchaseData.Length; ++i)
            {
                // BinaryWriter.Write(string) length-prefixes each string and throws on null, so
                // every slot must hold a string in this format.
                binarywriter.Write(PurchaseData[i]);
            }
        }
        void LoadThisPurchaseEntry(Reader reader)
        {
            int thisPlatform = 0;
            reader.ReadInt("s", ref thisPlatform);
            platform = (PlatformName)thisPlatform;
            int tempCount = 0;
            reader.ReadInt("s", ref tempCount);
            // The array length comes from the saved count rather than from PurchaseDataType.Count.
            PurchaseData = new string[tempCount];
            for (int i = 0; i < tempCount; ++i)
            {
                reader.ReadString("s", ref PurchaseData[i]);
            }


        }
        void LoadThisPurchaseEntry(BinaryReader binaryreader)
        {
            platform = (PlatformName)binaryreader.ReadInt32();
            int tempCount = binaryreader.ReadInt32();
            PurchaseData = new string[tempCount];
            for (int i = 0; i < tempCount; ++i)
            {
                PurchaseData[i] = binaryreader.ReadString();
            }
        }

#endregion 
    }	
}

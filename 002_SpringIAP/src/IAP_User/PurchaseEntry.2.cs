/*
 * One purchase record: identifier, receipt and token strings indexed by PurchaseDataType, the
 * platform it belongs to, and a count of validation attempts. It is built from raw store data or
 * read back through a GalvoVio.Reader or a BinaryReader. Both writers use the layout the readers
 * expect: platform, field count, then each string.
 */
using System.IO;

namespace SpringIAP.IAP_User
{
    public class PurchaseEntry
    {
        /// <summary>
        /// Set to the active platform on construction; a loaded entry replaces it with the stored
        /// value.
        /// </summary>
        public GalvoVio.PlatformName platform;
        /// <summary>
        /// Incremented by IAPUser.ValidateOldPurchaseResult on inconclusive results. Retry lookups
        /// skip entries at or above their limit.
        /// </summary>
        public int AttemptsToVallidate;
        public string[] PurchaseData;


        /// <summary>
        /// data must hold at least three strings in PurchaseDataType order; a shorter array makes
        /// the constructor throw.
        /// </summary>
        public PurchaseEntry(string[] data)
        {
            platform = GalvoVio.Flags.GetActivePlatform();
            PurchaseData = new string[(int)PurchaseDataType.Count];
            PurchaseData[(int)PurchaseDataType.PurchaseIdentifier] = data[(int)PurchaseDataType.PurchaseIdentifier];
            PurchaseData[(int)PurchaseDataType.RecieptID] = data[(int)PurchaseDataType.RecieptID];
            if (data.Length < (int)PurchaseDataType.Count)
            {
                throw new System.Exception("Purchase token not passed in! Google needs it");
            }
            PurchaseData[(int)PurchaseDataType.PurchaseToken] = data[(int)PurchaseDataType.PurchaseToken];

        }

        public PurchaseEntry(GalvoVio.Reader reader)
        {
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
        /// Matches on identifier and receipt only, ignoring platform, unlike the overload below.
        /// </summary>
        public bool CheckDuplicate(string _Identifier, string _Reciept)
        {
            return PurchaseData[(int)PurchaseDataType.PurchaseIdentifier] == _Identifier && PurchaseData[(int)PurchaseDataType.RecieptID] == _Reciept;
        }
        /// <summary>
        /// Also requires the same platform, so one receipt recorded on two platforms counts as two
        /// different purchases here.
        /// </summary>
        public bool CheckDuplicate(PurchaseEntry entry)
        {
            return PurchaseData[(int)PurchaseDataType.PurchaseIdentifier] == entry.PurchaseData[(int)PurchaseDataType.PurchaseIdentifier] && 
                   PurchaseData[(int)PurchaseDataType.RecieptID] == entry.PurchaseData[(int)PurchaseDataType.RecieptID] &&
                   platform == entry.platform;
        }



        public void SaveThisPurchaseEntry(GalvoVio.Writer writer)
        {
            writer.WriteInt("s", (int)platform); // outputting the platform is useful for debugging bugs should any occur.

            writer.WriteInt("s", (int)PurchaseDataType.Count); // write the fields count so we can always know how many fields we have when loading...
            for (int i = 0; i < PurchaseData.Length; i++)
            {
                writer.WriteString("s", PurchaseData[i]);
            }
        }

        /// <summary>
        /// Uses the same layout as the GalvoVio version, with each string length-prefixed by
        /// BinaryWriter.
        /// </summary>
        public void SaveThisPurchaseEntry(BinaryWriter binarywriter)
        {
            binarywriter.Write((int)platform);
            binarywriter.Write((int)PurchaseDataType.Count);
            for (int i = 0; i < PurchaseData.Length; i++)
            {
                binarywriter.Write(PurchaseData[i]);
            }
        }


        /// <summary>
        /// The array is sized from the stored count rather than PurchaseDataType.Count, and the
        /// stored platform overwrites the one set by the constructor.
        /// </summary>
        private void LoadThisPurchaseEntry(GalvoVio.Reader reader)
        {
            int plaform = 0;
            reader.ReadInt("s", ref plaform);
            platform = (GalvoVio.PlatformName)plaform;
            int count = 0;
            reader.ReadInt("s", ref count);
            PurchaseData = new string[count];
            for (int i = 0; i < count; i++)
            {
               reader.ReadString("s", ref PurchaseData[i]);
            }
            
        }

        private void LoadThisPurchaseEntry(BinaryReader binaryreader)
        {
            platform = (GalvoVio.PlatformName)binaryreader.ReadInt32();
            int count = binaryreader.ReadInt32();
            PurchaseData = new string[count];
            for (int i = 0; i < count; i++)
            {
                PurchaseData[i] = binaryreader.ReadString();
            }
        }

        
    }
}

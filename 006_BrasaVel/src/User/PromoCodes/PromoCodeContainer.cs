/*
 * Keeps the redeemed promo codes and one flag, and reads and writes them in two formats:
 * GalvoVio's keyed Reader and Writer, and a plain BinaryReader and BinaryWriter. Both formats hold
 * the same sequence: a count, that many codes, then the flag. Each save method must stay in step
 * with the constructor that reads its format.
 */
using System.Collections.Generic;
using System.IO;

namespace BrasaVel.User.PromoCodes
{
    /// <summary>
    /// The promo codes the player has redeemed, and the inverse burst state, saved from version 16.
    /// </summary>
    public class PromoCodeContainer
    {
        public List<string> RedeemedPromoCodes;
        public bool InverseBurstState;

        public PromoCodeContainer()
        {
            RedeemedPromoCodes = new List<string>();
        }

        public PromoCodeContainer(GalvoVio.Reader reader)
        {
            RedeemedPromoCodes = new List<string>();
            int NumToLoad = 0;
            reader.ReadInt("c", ref NumToLoad);
            for (int i = 0; i < NumToLoad; ++i)
            {
                string code = "";
                // Every value sits under the same key "c", so the reads and writes match by their
                // order.
                reader.ReadString("c", ref code);
                RedeemedPromoCodes.Add(code);
            }
            reader.ReadBool("c", ref InverseBurstState);
        }

        public PromoCodeContainer(BinaryReader binaryreader)
        {
            RedeemedPromoCodes = new List<string>();
            // ReadInt32 and ReadString pair with BinaryWriter.Write(int) and the length-prefixed
            // Write(string) in the save below.
            int NumToLoad = binaryreader.ReadInt32();
            for (int i = 0; i < NumToLoad; ++i)
            {
                RedeemedPromoCodes.Add(binaryreader.ReadString());
            }
            InverseBurstState = binaryreader.ReadBoolean();
        }

        public void SavePromoCodeContainer(GalvoVio.Writer writer)
        {
            writer.WriteInt("c", RedeemedPromoCodes.Count);
            for (int i = 0; i < RedeemedPromoCodes.Count; ++i)
            {
                writer.WriteString("c", RedeemedPromoCodes[i]);
            }
            writer.WriteBool("c", InverseBurstState);
        }

        public void SavePromoCodeContainer(BinaryWriter binarywriter)
        {
            binarywriter.Write(RedeemedPromoCodes.Count);
            for (int i = 0; i < RedeemedPromoCodes.Count; ++i)
            {
                binarywriter.Write(RedeemedPromoCodes[i]);
            }
            binarywriter.Write(InverseBurstState);
        }
    }
}

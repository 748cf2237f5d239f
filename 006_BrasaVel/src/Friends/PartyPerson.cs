/*
 * Represents one party member by UID, which is the only field written and read, in both the
 * named-field format and the BinaryWriter format, so the save and load methods of each format must
 * stay in step. The link to the matching connected player is held in memory only and is never
 * saved. It is either set directly or found lazily by scanning the user's connected players for a
 * Selvanex_Software pair whose UID equals this member's.
 */
using System;
using Spring.Comms;

namespace BrasaVel.Friends
{
    public class PartyPerson
    {
        /// <summary>
        /// this is the selvanex UID of the player in this party
        /// </summary>
        public string SelvanexUID;

        private ConnectedPlayer Ref_friendEntry;

        public PartyPerson(string _SelvanexUID)
        {
            SelvanexUID = _SelvanexUID;
        }

        /// <summary>
        /// saves this party person
        /// </summary>
        /// <param name="writer"></param>
        public void SavePartyPerson(GalvoVio.Writer writer)
        {
            writer.WriteString("p",SelvanexUID);
        }


        public void SavePartyPerson(System.IO.BinaryWriter binarywriter)
        {
            binarywriter.Write(SelvanexUID);
        }

        /// <summary>
        /// loads this party person
        /// </summary>
        /// <param name="reader"></param>
        public PartyPerson(GalvoVio.Reader reader)
        {
            reader.ReadString("p", ref SelvanexUID);
        }

        /// <summary>
        /// loads this party person
        /// </summary>
        /// <param name="reader"></param>
        public PartyPerson(System.IO.BinaryReader binaryreader)
        {
            SelvanexUID=binaryreader.ReadString() ;
        }


        public ConnectedPlayer GetRef_friendEntry(UserData user)
        {
            // The scan only runs while the link is null; once found, the same entry is returned on
            // later calls.
            if (Ref_friendEntry == null)
            {
                SetRef_friendEntry(user);
            }
            return Ref_friendEntry;
        }

        public void  SetRef_friendEntry( UserData user)
        {
            // Scans every entry without stopping, so when several share the UID the last one wins;
            // if none match, the reference keeps its previous value.
            for (int i = 0; i < user.connectedPlayers.connectedplayers.Count; i++)
            {
                bool haspair = false;

                var pair = user.connectedPlayers.connectedplayers[i].socialdata.GetThisSocialPair(SocialType.Selvanex_Software , out haspair);

                if (haspair)
                {
                    if (pair.UID  == SelvanexUID)
                    {
                         Ref_friendEntry = user.connectedPlayers.connectedplayers[i];
                    }
                }
            }
       
            
        }

        public void SetRef_friendEntry(ConnectedPlayer _Ref_friendEntry)
        {
            Ref_friendEntry = _Ref_friendEntry;
        }

        public void SetScrubParties (bool SetToThis)
        {
            Flags.ScribPartiesNow = true;
        }
    }
}

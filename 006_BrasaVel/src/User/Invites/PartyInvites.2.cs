/*
 * Keeps a list of pending party invites, each holding a party type, id and name. AddInvite appends
 * only when no invite with the same type and id exists, so that pair acts as the key, and
 * RemovePartyInvite drops the first invite matching the same pair. GetAllPartyInvitesOfThisType
 * builds a new filtered list. GetAllPartyInvites hands back the internal list itself, so changing
 * the returned list changes this object's state.
 */
using Spring.Comms;
using System.Collections.Generic;

namespace BrasaVel.User.Invites
{
    public class PartyInvite
    {
        public PartyType partyType;
        public string partyId;
        public string partyName;

        public PartyInvite(PartyType type, string id, string name)
        {
            this.partyType = type;
            this.partyId = id;
            this.partyName = name;
        }
    }

    public class PartyInvites
    {
        private List<PartyInvite> partyInvites;

        public PartyInvites()
        {
            partyInvites = new List<PartyInvite>();
        }

        /// <summary>
        /// Returns true and appends when the type and id pair is new. A duplicate returns false and
        /// leaves the stored name alone, so a repeat invite carrying a new name keeps the old one.
        /// </summary>
        public bool AddInvite(PartyType partyType, string partyId, string partyName)
        {
            bool isNewInvite = true;

            for (int i = 0; i < partyInvites.Count; i++)
            {
                if (partyInvites[i].partyType == partyType && partyInvites[i].partyId == partyId)
                {
                    isNewInvite = false;
                    break;
                }
            }

            if (isNewInvite)
            {
                PartyInvite invite = new PartyInvite(partyType, partyId, partyName);

                partyInvites.Add(invite);
            }

            return isNewInvite;
        }

        public List<PartyInvite> GetAllPartyInvites()
        {
            return partyInvites;
        }

        public List<PartyInvite> GetAllPartyInvitesOfThisType(PartyType type)
        {
            List<PartyInvite> invites = new List<PartyInvite>();

            for(int i =0;i< partyInvites.Count;i++)
            {
                if(partyInvites[i].partyType == type)
                {
                    invites.Add(partyInvites[i]);
                }
            }

            return invites;
        }

        /// <summary>
        /// Removes only the first invite matching both type and id, and reports whether one was
        /// found.
        /// </summary>
        public bool RemovePartyInvite(PartyType type, string uid)
        {
            bool didCancel = false;

            int matchingIndex = -1;

            for (int i = 0; i < partyInvites.Count; i++)
            {
                if (partyInvites[i].partyType == type && partyInvites[i].partyId == uid)
                {
                    matchingIndex = i;
                    break;
                }
            }

            if (matchingIndex > -1)
            {
                partyInvites.RemoveAt(matchingIndex);
                didCancel = true;
            }

            return didCancel;
        }
    }
}

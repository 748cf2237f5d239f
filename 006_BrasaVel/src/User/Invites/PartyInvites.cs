/*
 * Keeps an in-memory list of party invites, each identified by its party type plus party id, so a
 * second invite for the same pair is ignored. Invites are added through AddInvite, read back
 * either as the live list or as a filtered copy by type, and removed one at a time by the same
 * type-and-id key.
 */
using System.Collections.Generic;
using Spring.Comms;

namespace BrasaVel.User.Invites
{
    public class PartyInvite
    {
        public PartyType partyType;
        public string partyId;
        public string partyName;

        public PartyInvite(PartyType type, string id, string name)
        {
            partyType = type;
            partyId = id;
            partyName = name;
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
        /// Return true if invite maps to a new party
        /// </summary>
        public bool AddInvite(PartyType partyType, string partyId, string partyName)
        {
            // Linear scan where the pair (type, id) is the key and the party name plays no part,
            // so a repeat invite that carries a different name keeps the name stored first.
            bool newInvite = true;
            for (int i = 0; i < partyInvites.Count; i ++)
            {
                if (partyInvites[i].partyType == partyType && partyInvites[i].partyId == partyId)
                {
                    newInvite = false;
                    break;
                }
            }
            if (newInvite)
            {
                PartyInvite invite = new PartyInvite(partyType, partyId, partyName);
                partyInvites.Add(invite);
            }

            return newInvite;
        }

        public List<PartyInvite> GetAllPartyInvites()
        {
            // Hands out the internal list itself, so a caller that adds to or removes from it
            // changes this store directly.
            return partyInvites;
        }

        public List<PartyInvite> GetAllPartyInvitesOfThisType(PartyType type)
        {
            // Builds a new list, so changing it does not touch the stored invites, though the
            // invite objects themselves are shared.
            List<PartyInvite> result = new List<PartyInvite>();
            for (int i = 0; i < partyInvites.Count; i++)
            {
                if (partyInvites[i].partyType == type)
                {
                    result.Add(partyInvites[i]);
                }
            }
            return result;
        }

        public bool RemovePartyInvite(PartyType type, string uid)
        {
            bool found = false;
            int index = -1;

            // AddInvite never stores two invites with the same key, so for invites added through
            // it stopping at the first match is enough.
            for (int i = 0; i < partyInvites.Count; i++)
            {
                if (partyInvites[i].partyType == type && partyInvites[i].partyId == uid)
                {
                    index = i;
                    break;
                }
            }

            if (index > -1)
            {
                partyInvites.RemoveAt(index);
                found = true;
            }

            return found;
        }
    }
}

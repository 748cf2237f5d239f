/*
 * Holds pending party requests, each identified by party type, party id and pix id. PartyRequests
 * keeps them in a list with no two requests sharing all three values. Entries can be added, listed
 * by type and removed by the full triple.
 */
using System.Collections.Generic;

using Spring.Comms;

namespace BrasaVel.User.Requests
{
    internal class PartyRequest
    {
        public PartyType partyType;
        public string partyId;
        public string pixId;
        /// <summary>
        /// The clanId and selvanexId arguments are stored as partyId and pixId.
        /// </summary>
        public PartyRequest(PartyType type, string clanId, string selvanexId)
        {
            this.partyType = type;
            this.partyId = clanId;
            this.pixId = selvanexId;
        }
    }


    internal class PartyRequests
    {
        private List<PartyRequest> partyRequests;
        public PartyRequests()
        {
            this.partyRequests = new List<PartyRequest>();
        }

        public bool AddRequest(PartyType type, string partyId, string selvanexId)
        {
            bool AddedRequest = true;
            for (int i = 0; i < partyRequests.Count; ++i)
            {
                // String == compares by value, so ids match by content and a null id only matches
                // another null.
                if (partyRequests[i].partyType == type && partyRequests[i].partyId == partyId && partyRequests[i].pixId == selvanexId)
                {
                    AddedRequest = false;
                    break;
                }
            }

            if (AddedRequest)
            {
                PartyRequest newrequest = new PartyRequest(type, partyId, selvanexId);
                partyRequests.Add(newrequest);
            }

            // True means a new request was stored. False means an identical one was already
            // present and the list is unchanged.
            return AddedRequest;
        }

        public List<PartyRequest> GetAllPartyRequestsOfThisType(PartyType type)
        {
            // Returns a new list holding the same PartyRequest objects, so editing an entry
            // through it changes the stored request.
            List<PartyRequest> BuildThisList = new List<PartyRequest>();
            for (int i = 0; i < partyRequests.Count; ++i)
            {
                if (partyRequests[i].partyType == type)
                    BuildThisList.Add(partyRequests[i]);
            }

            return BuildThisList;
        }


        public bool RemovePartyRequest(PartyType type, string partyId, string selvanexId)
        {
            bool RemovedOne = false;

            // The value -1 marks "not found". Only the first match is removed, which is enough
            // because AddRequest never stores duplicates.
            int ItemToRemove = -1;
            for (int i = 0; i < partyRequests.Count; ++i)
            {
                if (partyRequests[i].partyType == type && partyRequests[i].partyId == partyId && partyRequests[i].pixId == selvanexId)
                {
                    ItemToRemove = i;
                    break;
                }
            }

            if (ItemToRemove > -1)
            {
                partyRequests.RemoveAt(ItemToRemove);
                RemovedOne = true;
            }

            return RemovedOne;
        }
    }
}

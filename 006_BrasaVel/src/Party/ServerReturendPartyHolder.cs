/*
 * Carries one server reply about a party: member UIDs, display names, party type and request
 * error, all set by the constructor.
 */
using System.Collections.Generic;
using BrasaVel.User;
using BrasaVel.Server;
using Spring.Comms;



namespace BrasaVel.Party
{
    class ServerReturendPartyHolder
    {
        public List<string> UIDs;
        public List<string> DisplayNames;
        public PartyType partyType;
        public ServerRequestErrorType error;


        public ServerReturendPartyHolder ( 
            List<string> SelvanexUIDs,
            List<string> dNames,
            PartyType _partyType,
            ServerRequestErrorType err
            )

        {
            partyType = _partyType;
            // The lists are kept by reference, so the caller's later changes show here.
            UIDs = SelvanexUIDs;

            DisplayNames = dNames;
            error = err;
        }





    }
}

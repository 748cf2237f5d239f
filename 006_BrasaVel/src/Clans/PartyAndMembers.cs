using System.Collections.Generic;
using Spring.Comms;


namespace BrasaVel.Clans
{
    /// <summary>
    /// allows for storage or querying of party members and props names etc/
    /// </summary>
    class PartyAndMembers
    {
        /// <summary>
        /// is the party a clan , a tribe, or a family
        /// </summary>
        PartyType partyType;

        /// <summary>
        /// CREATE an instance of a clan
        /// </summary>
        public PartyAndMembers(List<string> SelvanexUIDs, PartyType _partyType, UserData user)
        { 
            
            // Only the party type is kept. The UID list and the user passed in are not stored.
            this.partyType = _partyType;
        
        } 



    }
}

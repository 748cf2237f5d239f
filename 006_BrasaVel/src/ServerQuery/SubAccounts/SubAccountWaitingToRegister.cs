using Spring.Comms;

namespace BrasaVel.ServerQuery.SubAccounts
{
    /// <summary>
    /// A sub-account queued for registration, with its UID, access token and owning Selvanex UID.
    /// </summary>
    class SubAccountWaitingToRegister
    {
        public SocialType SubAccountTypeToBeRegistered;
        public string SubAccountUID;
        public string PixonID;
        public string subAccAToken;

        public SubAccountWaitingToRegister(SocialType _SubAccountTypeToBeRegistered, string _SubAccountUID, string _SubAccAToken, string _PixUID)
        {
            SubAccountTypeToBeRegistered = _SubAccountTypeToBeRegistered;
            SubAccountUID = _SubAccountUID;
            subAccAToken = _SubAccAToken;
            PixonID = _PixUID;
        }
    }
}

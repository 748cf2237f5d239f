using Spring.Comms;
using Spring.DataBinding;

namespace BrasaVel.ServerQuery.SubAccount_GetExisiting
{
    /// <summary>
    /// Identifies which sub-account type to fetch for a given Selvanex UID.
    /// </summary>
    class GetExisitingSubAccountInfo
    {
        public string SelvanexUID;
        public SocialType getthissubaccount;

        public GetExisitingSubAccountInfo(string _SelvanexUID, SocialType _getthissubaccount)
        {
            SelvanexUID = _SelvanexUID;
            getthissubaccount = _getthissubaccount;
        }
    }
}

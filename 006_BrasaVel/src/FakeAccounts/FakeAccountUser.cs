namespace BrasaVel.FakeAccounts
{
    /// <summary>
    /// pregenerate the UID and AccessTokens
    /// </summary>
    class FakeAccountUser
    {
        public string facebookDisplayName;
        //facebook
        public string FacebookUID;
        public string FacebookAccessToken;

        public string PlatformDisplayName;
        //other platform, apple, android, etc
        public string PlatformUID;
        public string PlatformAccessToken;

        /// <summary>
        /// pregenerate the UID and AccessTokens
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="NickName"></param>
        public FakeAccountUser(string Name, string NickName)
        {
            facebookDisplayName = Name;
            // The IDs and tokens are built only from the given names, so the same names always
            // give the same account.
            FacebookUID = "spring_" + Name + "_FBUID";
            FacebookAccessToken = "spring_" + Name  + "_TKN";

            PlatformDisplayName = NickName;
            PlatformUID = "spring_" + NickName + "_PL_UID";
            PlatformAccessToken = "spring_" + NickName + "_PL_TKN";
        }
    }
}

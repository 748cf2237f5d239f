/*
 * Reports a fixed roster in place of a Game Center connection: GetFriends builds five test players
 * and hands them straight to the callback, SignIn does nothing, the ID and name getters return
 * empty strings, GetIsAuthenticated always reports false, and the sign-in state starts at None.
 */
using Spring;
using Spring.Comms;
using BrasaVel;
using BrasaVel.SocialPlatforms;
using BrasaVel.ServerQuery;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;
using System.Collections.Generic;
using BrasaVel.Friends;
using BrasaVel.ServerQuery.PixBoxStuff;
using BrasaVel.ServerQuery.userNames;
using Spring.DataBinding.Data;

public class IOSGameCenterManager
{
    #region Public Functions

    public void GetFriends(SocialPlatformManager.Del_GotListOfPlayersFromSocialPlatform callback) {
        List<SocialPair> playerList = new List<SocialPair>();
        // The five players are TEST_UID_0 to TEST_UID_4, named TEST_USER_0 to TEST_USER_4, each
        // with type Invalid.
        for (int i = 0; i < 5; ++i) {
            SocialPair player = new SocialPair(SocialType.Invalid, "TEST_UID_" + i.ToString(), "TEST_USER_" + i.ToString(), "0");
            playerList.Add(player);
        }
        // The callback runs synchronously, always with no error.
        callback(playerList, ServerCommunicationErrorType.None);
    }

    public void SignIn()
    {
    }

    public string GetPlayerID()
    {
        return "";
    }

    public string GetPlayerName()
    {
        return "";
    }


    public bool GetIsAuthenticated()
    {
        return false;
    }

    #endregion
    #region Member Objects

    public SocialSignInStateAndeErrors GameCenterSignInState = SocialSignInStateAndeErrors.None;

    #endregion
}

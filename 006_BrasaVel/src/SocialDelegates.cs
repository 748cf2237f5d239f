/*
 * Declares delegate types at namespace level, so callers name them without a class prefix; the
 * SocialDelegates class itself is empty. Most take one response object, while the rest pass raw
 * lists or an error value.
 */
using System.Collections.Generic;
using Spring.Comms;
using Spring.DataBinding.Data;
using BrasaVel.Server;
using BrasaVel.ServerQuery.Party;
using BrasaVel.ServerQuery.Friend;
using BrasaVel.ServerQuery.Leaderboard;
using BrasaVel.ServerQuery.Events;

namespace BrasaVel {
    public class SocialDelegates
    {
    }

    // Callbacks of the server requests: each Do* request answers its caller through one of these.
    public delegate void DEL_ServerRespondedToCreateParty(ServerRespondedToCreatePartyRequest resp);
    public delegate void DEL_ServerRespondedToFindPartyById(ServerRespondedToSearchPartyByIDRequest resp);
    public delegate void DEL_ServerRespondedToJoinParty(ServerRespondedToJoinPartyRequest resp);
    public delegate void DEL_ServerRespondedToGetUserParty(ServerRespondedToGetPartyRequest resp);
    public delegate void DEL_ServerRespondedToExitParty(ServerRespondedToExitPartyRequest resp);
    public delegate void DEL_ServerRespondedToKickUserFromParty(ServerRespondedToKickUserFromPartyRequest resp);
    public delegate void DEL_ServerRespondedToUpdateUserRole(ServerRespondedToUpdateUserRoleRequest resp);
    public delegate void DEL_ServerRespondedToChangePartyName(ServerRespondedToChangePartyNameRequest resp);
    public delegate void DEL_ServerRespondedToGetListOfClanForBrowsing(ServerRespondedToGetListOfPartyRequest resp);
    /// <summary>
    /// OnServerRespondedToPixBoxMessageQuery has this shape and passes the delete list on unchanged
    /// with the messages and error.
    /// </summary>
    public delegate void DEL_ServerRespondedToPixBoxMessageQuery(List<PixPackage> messages, ServerRequestErrorType error, List<string> DeleteTheseMessages);
    /// <summary>
    /// MockServerCallSendMessageToOtherUser calls one of these at once with success.
    /// </summary>
    public delegate void DEL_ServerRespondedToSendMessageToOtehrUser(ServerRequestErrorType error);
    /// <summary>
    /// GotPartyListListFromServer has this shape and stores all four values in one
    /// ServerReturendPartyHolder.
    /// </summary>
    public delegate void Del_GotPartyListFromServer(List<string> SelvanexUIDs, List<string> DisplayNames, PartyType partyType, ServerRequestErrorType error);
    /// <summary>
    /// ServerResponseToUpdateName has this shape and copies the error into the shared name-update
    /// response.
    /// </summary>
    public delegate void DEL_ServerResponseToUpdateName(ServerRequestResponse resp);
    public delegate void DEL_ServerResponseToGetName(ServerRequestResponse resp);
    public delegate void DEL_ServerResponseToGetFriendCode(ServerRequestResponse resp);
    public delegate void DEL_ServerResponseToGetOwnFCode(ServerRequestResponse resp);
    public delegate void DEL_ServerResponseToGhostAccount(ServerRequestResponse resp);
    public delegate void DEL_ServerResponse_GetExisiting(ServerRequestResponse resp);
    /// <summary>
    /// ServerRespondedToGetPixIDFromSubAcoount has this shape and forwards the response to
    /// FriendPendingPixonas.
    /// </summary>
    public delegate void DEL_ServerRespondedToGetPixIDFromSubAcoount(GetPixIDFromSubaccountResponse resp);
    /// <summary>
    /// DoDeleteRequest takes one of these and gives it to the delete request unchanged.
    /// </summary>
    public delegate void DEL_DoDeleteRequestCallBack(ServerRequestErrorType error);
    public delegate void DEL_ServerRespondedToAddOrUpdateLeaderboard(AddOrUpdateLeaderboardRequestResponse resp);
    public delegate void DEL_ServerRespondedToGetLeaderboard(GetLeaderboardRequestResponse resp);
    /// <summary>
    /// GotDisplayNameFromServer has this shape, and ServerCall_GetName accepts one as a parameter.
    /// </summary>
    public delegate void Del_GotFriendName(string SelvanexUID, string Name, ServerRequestErrorType error);
    public delegate void Del_SentScoreReply(ServerRequestErrorType error);
    public delegate void DelGetScoreResult(List<ScoreEntry> scores, ServerRequestErrorType error);
}

/*
 * Names each kind of server request so that one value can record which is in flight; the kinds
 * cover display names, friends, events and scores, PixBox messages, ghost-conflict resolution,
 * parties and account deletion.
 */
namespace BrasaVel.ServerQuery
{
    /// <summary>
    /// The one request ServerQueryManager is running; None while it is idle.
    /// </summary>
    public enum CurrentServerRequestType
    {
        /// <summary>
        /// None is the default value, so a field of this type that was never set reads as idle.
        /// </summary>
        None,
        SettingDisplayName,
        GettingFriendsList,
        GettingEvents,
        SubmittingEventScore,
        GettingScoresFromServer,
        SendingMessageToOtherUser,
        GettingFriendDisplayNames,
        GettingOwnDisplayName,
        GettingOwnFriendCode,
        ResolvingConflict_WithGhostAccount,
        GettingMessagesFroPixBox,
        GettingFreindSelvanexUID,
        GettingExistingSocialInfo,
        GettingPartyList,
        CreateParty,
        FindPartyById,
        JoinParty,
        GetParty,
        ExitParty,
        KickPartyUser,
        PromotePartyUser,
        ChangePartyName,
        DeletingSubAccount,
        DeletingPlayerData,
        RegisteringSubAccount,
        GettingFriendByFriendCode,
    }
}

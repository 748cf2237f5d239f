/*
 * Uploads a new display name and handles the reply. DoDisplayNameRequest replaces the shared
 * response with one marked as waiting and sends the UID and name to the server.
 * UpdateSetDisplayName returns false until that flag is cleared. On Success it marks the name as
 * uploaded, queues name-change messages for eligible connected players and records a SUCCESS
 * entry. On any other error it records an UnknownError entry and marks the name as not uploaded.
 */
using System.Collections.Generic;
using Spring.Comms;
using Spring.DataBinding;

namespace BrasaVel.ServerQuery.userNames
{
    class SetDisplayName
    {
        internal static ServerResponseToSetDisplayName SetNameResponse;

        public static void DoDisplayNameRequest(PlayerDisplayName playerdisplayname)
        {
            SetNameResponse = new ServerResponseToSetDisplayName();
            SetNameResponse.IsWaitingForServer = true;
            SocialSereverQueries.ServerCall_UpdateName(playerdisplayname.PlayerPIXUID, playerdisplayname.DisplayName);
        }

  

        public static bool UpdateSetDisplayName(UserData user)
        {

            // SetNameResponse starts null, so DoDisplayNameRequest must run before this is called.
            if (SetNameResponse.IsWaitingForServer)
            {
                return false;
            }
            else
            {
                if (SetNameResponse.error == Server.ServerRequestErrorType.Success)
                {
                    user.socialpaircontainer.DisplayNameHasBeenUploadedToServer = true;
                    user.ThisUserWantsToSave = true;



                    // A name-change message is queued only for connected players who have a SELVANEX
                    // pair and share at least one party with this user.
                    if (SocialManagerMain.UsingPixBox)
                    {
                        for (int i = 0; i < user.connectedPlayers.connectedplayers.Count; i++)
                        {

                            BrasaVel.PixBox.Messages.SendableMessageFromClient tempmessage = new BrasaVel.PixBox.Messages.SendableMessageFromClient();
                            bool localupdated = false;
                            bool foundsocialpair;
                            SocialPair sp = user.connectedPlayers.connectedplayers[i].socialdata.GetThisSocialPair(SocialType.SELVANEX,out foundsocialpair);
                            if (foundsocialpair)
                            {
                                var playerpartyList = new List<PartyType>();

                                user.Partylists.GetPartiesContainingThisUser(sp.UID, out playerpartyList);
                                if (playerpartyList.Count > 0)
                                {
                                    // A message is queued only when ConstructNameChange reports
                                    // through localupdated that it built one. Example: of three
                                    // connected players, one has no SELVANEX pair, one shares no
                                    // party and one qualifies, so at most the third gets a
                                    // message.
                                    tempmessage.ConstructNameChange(user, user.connectedPlayers.connectedplayers[i], out localupdated);
                                    if (localupdated)
                                    {
                                        user.pendingsandablemessages.AddSendableMessage(tempmessage);
                                    }
                                }
                            }
                                      
                        }
                    }



                    ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.SettingDisplayName, ServerCommunicationErrorType.SUCCESS);
                    ServerRequestPublicStatue.serversresults.Add(e);
                }
                else
                {
                    // Every non-Success error, including NoInternet or ServerTimeOut, is reported
                    // as UnknownError.
                    ServerResultsEntry e = new ServerResultsEntry(CurrentServerRequestType.SettingDisplayName, ServerCommunicationErrorType.UnknownError);
                    ServerRequestPublicStatue.serversresults.Add(e);
                    // Clearing the flag records that the server does not hold the new name.
                    user.socialpaircontainer.DisplayNameHasBeenUploadedToServer = false;
                }
            }

            return true;
        }
        
    }
}

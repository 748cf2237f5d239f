using System;
using System.Collections.Generic;
using Spring.Comms;
using GalvoVio;
using BrasaVel.Friends;
using BrasaVel.ServerQuery;
using BrasaVel.Achievements;
using System.IO;
using Spring;
using BrasaVel.PixBox.Messages;
using BrasaVel.User.U_Events;
using BrasaVel.User.PromoCodes;
using BrasaVel.User.LStats;
using BrasaVel.User.Invites;


#if GAME_SOCIALMANAGER1_9
using BrasaVel.Com;
#elif GAME_SOCIALMANAGER1_8
using BrasaVel.Com;
#elif GAME_SOCIALMANAGER_2
using BrasaVel.Com;
#endif



namespace BrasaVel
{
    public class UserData
    {
        public User.SocialPairListHolder socialpaircontainer;

        public User.UserAchievements Achievements;//achievement id's 
        public ConnectedPlayers connectedPlayers;//Friends
        public PartyLists Partylists;//Clans
        private bool[] SkippedSignIn;

        public PendingConnections connectionswaitingtoBeAdded;

        public bool ThisUserWantsToSave;

        public bool HasSubAccountToRegisterOnServer;
        private List<string> OldPixUIDs = new List<string>();
        public User.PixBox.PixMessages pixmessages;
        public User.PixBox.PendingMessagesToSend pendingsandablemessages;

        User.SubAccountsToDelete subaccountdeltion;

        public User.U_Events.UserEvents userEvents;
        public User.Invites.PartyInvites partyInvites;



        public User.LStats.LiveStats livestats;

		public User.PromoCodes.PromoCodeContainer promocodecontainer;

		private bool[] HasTriedToSignInAtLeastOne = new bool[25];

		public bool[] DoNotTryToResignInToThis = new bool[25];

		public UserData()
        {
            livestats = new User.LStats.LiveStats();
            userEvents = new User.U_Events.UserEvents();

			socialpaircontainer = new User.SocialPairListHolder();
            Achievements = new BrasaVel.User.UserAchievements();
            connectedPlayers = new ConnectedPlayers();
            Partylists = new PartyLists();
			SkippedSignIn = new bool[25];

            connectionswaitingtoBeAdded = new PendingConnections();
            pixmessages = new User.PixBox.PixMessages();
            pendingsandablemessages = new User.PixBox.PendingMessagesToSend();
            subaccountdeltion = new User.SubAccountsToDelete();
            partyInvites = new User.Invites.PartyInvites();

			promocodecontainer = new User.PromoCodes.PromoCodeContainer();
		}




        public void ScrubAllParties()
        {
            connectedPlayers.ScrubAgainstParties(Partylists);
        }


        public bool HasPixID()
        {
            return socialpaircontainer.HasPixID();
        }



        public bool GetThisUserWantsToSave()
        {
            return ThisUserWantsToSave;
        }


        public void SetThisUserWantsToSave(bool SetToThis)
        {
            ThisUserWantsToSave = SetToThis;
        }
        public string GetPixUID(out bool HasThisSocial)
        {
            SocialPair pair = socialpaircontainer.GetThisSocialPair(SocialType.PIX, out HasThisSocial);
            if(HasThisSocial == true)
            {
                return pair.UID;
            }
            else
            {
                return "";
            }
        }

        public int GetScoreFromLocalEvent(string EventUID)
        {
            return userEvents.GetScoreFromLocalEvent(EventUID);
        }
        public void AddScoreTouserEvents(int NewScore, string EventUID)
        {
            userEvents.AddScoreTouserEvents(NewScore, EventUID);

        }


        public void SetNewDisplayName(string NewDisplayName, bool SetToUpload = false)
        {
            socialpaircontainer.PrimaryDisplayName = NewDisplayName;

            socialpaircontainer.DisplayNameHasBeenUploadedToServer = false;

            bool HasThis;
            SocialPair pair = socialpaircontainer.GetThisSocialPair(SocialType.PIX, out HasThis);
            if (SetToUpload == true)
            {
                if(HasThis == true)
                {
                    ServerQueryManager.TryToUpdateDisplayName(NewDisplayName, pair.UID);
                }
            }
        }


        public void GetFriendDisplayNameFromServer(ConnectedPlayer friend)
        {
            ServerQueryManager.GetDisplayNames(friend);

        }

        public void GetMyDisplayNameFromServer()
        {
            ServerQueryManager.GetPlayerDisplayName(this);
        }

        public string GetMyDisplayNameAsString()
        {
           return  socialpaircontainer.PrimaryDisplayName;
        }

        public void GetOwnFriendCode(bool forConflictRefresh = false)
        {
            ServerQueryManager.GetOwnFriendCode(this, forConflictRefresh);
        }
        public void GetFriendsListFromServer()
        {
            ServerQueryManager.GetFriendsList(this);
        }

        public void GetFriendsList()
        {
            ServerQueryManager.GetFriendsList(this);
        }


        public void RemovePendingSubAccountForDeletion(string RemoveThisID)
        {
            subaccountdeltion.RemovePendingDeleteRequest(RemoveThisID, ref ThisUserWantsToSave);
        }
        public void AddSubAccountForDeletionFromServer(SocialType socialtype, string UID)
        {
            subaccountdeltion.AddNewSubAccountToDelete(UID, socialtype, ref ThisUserWantsToSave);
            ServerQueryManager.DeleteSpecificSubAccountFromServer(socialtype, UID, this);
        }

        public ConnectedPlayer GetFriendByUID(string Pix_UID, out bool FriendExisted)
        {
            FriendExisted = false;
            for (int i = 0; i < connectedPlayers.connectedplayers.Count; i++)
            {
                bool HasThisSocial;
                SocialPair pair = connectedPlayers.connectedplayers[i].socialdata.GetThisSocialPair(SocialType.PIX, out HasThisSocial);
                if (pair.UID == Pix_UID)
                {
                    FriendExisted = true;
                    return connectedPlayers.connectedplayers[i];
                }
            }

            return null;
        }
        public void RemoveFriendByUID(string UID, PartyType removeFromThisPartyType, out bool WasRemoved, bool sendMessage = false)
        {
            Partylists.RemoveThisUserFromSpecificParty(UID, removeFromThisPartyType, out WasRemoved);
            
            if (WasRemoved == true)
            {
                List<PartyType> PartiesContaining;
                Partylists.GetPartiesContainingThisUser(UID, out PartiesContaining);
                if (PartiesContaining.Count == 0)
                {
                    connectedPlayers.RemoveConnectedPlayer(UID);
                }

                ThisUserWantsToSave = true;
            }

            if(SocialManagerMain.UsingPixBox == true && WasRemoved == true && sendMessage == true)
            {
                SendableMessageFromClient Message = new SendableMessageFromClient();
                bool IsValid = false;

                SocialPair myPairInfo = socialpaircontainer.GetThisSocialPair(SocialType.PIX, out IsValid);
                if(IsValid == true)
                {
                    List<PartyType> partiesToRemoveFrom = new List<PartyType>();
                    partiesToRemoveFrom.Add(removeFromThisPartyType);

                    Message.ConstructAsRemoveFriend(this, myPairInfo.UID, UID, partiesToRemoveFrom);
                    pendingsandablemessages.AddSendableMessage(Message);
                }
                
            }
        }

        public void SendPartyInviteToFriends(PartyType partyType, SocialPair socialPair)
        {
            bool isValid;
            PartyList myClan = Partylists.GetThisParty(partyType, out isValid);

            if (SocialManagerMain.UsingPixBox == true )
            {   
                SendableMessageFromClient Message = new SendableMessageFromClient();
                bool messageIsValid = false;

                Message.ConstructAsInviteFriendToClan(this, partyType, myClan.GetClanDescriptor().ClanID, myClan.GetClanDescriptor().ClanName, socialPair.UID, out messageIsValid);
                if (messageIsValid == true)
                {
                    pendingsandablemessages.AddSendableMessage(Message);
                }
            }

        }

        public void AddFriend(List<SocialPair> freindsocialsForOneFriend, List<PartyType> PartiesToAddTo)
        {
            int FoundSocialType = -1;
            for (int i = 0; i < freindsocialsForOneFriend.Count; i++)
            {
                if (freindsocialsForOneFriend[i].GetThisSocialtype() == SocialType.PIX)
                {
                    FoundSocialType = i;
                }
            }

            if (FoundSocialType > -1)
            {
                connectedPlayers.AddNewPlayerConnection(freindsocialsForOneFriend, ref ThisUserWantsToSave, this, false);
                for (int i = 0; i < PartiesToAddTo.Count; i++)
                {
                    Partylists.AddUserToParty(freindsocialsForOneFriend[FoundSocialType].UID, connectedPlayers, PartiesToAddTo[i]);
                }
            }
        }


        public void PixIDWasChanged(string OldPixID, string NewPixID)
        {
            bool HasThisMySocial = socialpaircontainer.PixIDWasChanged(OldPixID, NewPixID);
            if(HasThisMySocial == true)
            {
                OldPixUIDs.Add(OldPixID);
            }
            else
            {
                connectedPlayers.PixIDWasChanged(OldPixID, NewPixID, Partylists);
            }
            ThisUserWantsToSave = true;

        }

        public void AddFriend(List<SocialPair> freindsocials_assumedToBeDifferentFriends, PartyType partyToAddTo, bool AlsoSendFriendRequest)
        {
            
            for (int i = 0; i < freindsocials_assumedToBeDifferentFriends.Count; i++)
            {
                if(freindsocials_assumedToBeDifferentFriends[i].GetThisSocialtype() == SocialType.PIX)
                {
                    bool wasAdded = connectedPlayers.AddNewPlayerConnection(freindsocials_assumedToBeDifferentFriends[i].GetThisSocialtype(), freindsocials_assumedToBeDifferentFriends[i].UID, freindsocials_assumedToBeDifferentFriends[i].GetDisplayName(), ref ThisUserWantsToSave, this);
                    if(wasAdded)
                    {
                        ThisUserWantsToSave = true;
                    }
                    if (Partylists.AddUserToParty(freindsocials_assumedToBeDifferentFriends[i].UID, connectedPlayers, partyToAddTo))
                    {
                        ThisUserWantsToSave = true;
                    }
                }
                else
                {
                    bool wasAddedConnection = connectionswaitingtoBeAdded.AddPendingConnection(freindsocials_assumedToBeDifferentFriends[i], partyToAddTo, AlsoSendFriendRequest);
                    if(wasAddedConnection)
                    {
                        ThisUserWantsToSave = true;
                    }
                }

            }
        }

        /// <summary>
        /// Goes to the server to see if it has the other social
        /// </summary>
        /// <param name="socialtype"></param>
        /// <param name="SelvanexUID"></param>
        public void TryToGetSocialFromServer(SocialType socialtype, string SelvanexUID)
        {
            ServerQueryManager.TryToGetExistingAccount(socialtype, SelvanexUID);
        }



        /// <summary>
        /// To get clan if user has not already joined a clan for that type
        /// </summary>
        /// <param name="partytype"></param>
        public void GetPartyFromServer(PartyType partytype, string clanId)
        {
            ServerQueryManager.GetPartyFromServer(partytype, this, clanId);
        }

        public void CreateParty(PartyType type, string partyName)
        {
            ServerQueryManager.CreateParty(this, type, partyName);
        }

        public void ChangePartyName(PartyType type, string partyName, string partyId)
        {
            ServerQueryManager.ChangePartyName(this, type, partyId, partyName);
        }

        public void FindPartyByID(PartyType type, string partyId)
        {
            ServerQueryManager.FindPartyById(this, type, partyId);
        }

        public void JoinParty(PartyType type, string partyId)
        {
            ServerQueryManager.JoinParty(this, type, partyId);
        }

        public void GetParty(PartyType type)
        {
            ServerQueryManager.GetUserParty(this, type);
        }

        public void GetListOfPartiesForBrowsing(int numberOfEntries, DEL_ServerRespondedToGetListOfClanForBrowsing gotList)
        {
            SocialSereverQueries.GetListOfPartiesFromServer(numberOfEntries, gotList);
        }

        public void ExitParty(PartyType type, string partyId)
        {
            ServerQueryManager.ExitParty(this, type, partyId);
        }

        public void KickUserFromParty(PartyType type, string partyId, string clanMemberId)
        {
            ServerQueryManager.KickUserFromParty(this, type, partyId, clanMemberId);
        }

        public void UpdateUserRole(PartyType type, string partyId, string clanMemberId, PartyUserRole role, int memberLimit)
        {
            ServerQueryManager.UpdatePartyUserRole(this, type, partyId, clanMemberId, role, memberLimit);
        }

        public bool CheckIsThisMyFriendCode(string FriendCode)
        {
            bool HasThisSocial;
            SocialPair social =  socialpaircontainer.GetThisSocialPair(SocialType.FriendCode, out HasThisSocial);
            if(HasThisSocial == false)
            {
                return false;
            }
            return FriendCode == social.UID;
        }
        public void AddUserFromFriendCode(string FriendCode)
        {
            if(CheckIsThisMyFriendCode(FriendCode) == false)
            {
                ServerQueryManager.GetFriendFromFriendCode(FriendCode);
            }


        }

        public void SetUpAchievements(List<string> AchievementID, SocialType socialtype)
        {
            Achievements.SetUpAchievements(AchievementID, socialtype);
        }


        public bool GetPlayerHasTriedToSigninAtLeastOnce(SocialType socialtype)
        {
            return HasTriedToSignInAtLeastOne[(int)socialtype];
        }
        public void SetPlayerHasTriedToSignInAtLeastOnce(SocialType socialtype)
        {
            HasTriedToSignInAtLeastOne[(int)socialtype] = true;
        }

        public void AddSocialType(SocialType socialtype, string DisplayName, string UID, string AccessToken, bool GotFromServer = false)
        {
            
            socialpaircontainer.AddSocialType(socialtype, DisplayName, UID, AccessToken, false, Partylists, GotFromServer);

        }

        public SocialPair GetThisSocialPair(SocialType socialtype, out bool HasThisSocial)
        {
            if(socialpaircontainer == null)
            {
                HasThisSocial = false;
                return null;
            }
            return socialpaircontainer.GetThisSocialPair(socialtype, out HasThisSocial);
            
        }


        public List<SocialType> GetSocialsNotRegisteredOnServer(ref bool HasSubAccountToRegisterOnServer)
        {
            List<SocialType> subaccounts = socialpaircontainer.GetSocialsNotRegisteredOnServer();
            if(subaccounts.Count == 0)
            {
                HasSubAccountToRegisterOnServer = false;
            }
            return subaccounts;
        }


        public void UpdateSocials(SocialType social, AchievementManager achievementmanager)
        {
            Achievements.UpdateAchievements(social, achievementmanager);
            connectedPlayers.UpdateConnectedPlayersList();
            pendingsandablemessages.UpdatePendingMessagesToSend();
        }

        public bool PlayerHasPreviouslySkippedThisSignIn(SocialType socialtype)
        {
            return SkippedSignIn[(int)socialtype];
        }

        public void CanceledSIgnIn(SocialType socialtype)
        {
            SkippedSignIn[(int)socialtype] = true;
        }

        public void ResignIn(SocialType socialtype)
        {
            SkippedSignIn[(int)socialtype] = false;
        }


        public void ResynchAllAchievements(SocialType socialtype, AchievementManager achievementmanager)
        {
            Achievements.ResynchAllAchievements(socialtype, achievementmanager);
        }




        public void LoadSocials(Reader reader, int VersionNumberFromLoad, bool IsCloudSaveComparrisonLoad)
        {
            livestats = new User.LStats.LiveStats();
            HasSubAccountToRegisterOnServer = false;
            socialpaircontainer.LoadSocials(reader, VersionNumberFromLoad);
            if(IsCloudSaveComparrisonLoad == false)
            {
                bool HasAnotherAccountToAddForServer = socialpaircontainer.HasAccountToRegisterOnSelvanexServer() || socialpaircontainer.GetSocialsNotRegisteredOnServer().Count > 0;
                if(HasAnotherAccountToAddForServer == true)
                {
                    HasSubAccountToRegisterOnServer = true;
                }
            }
            Achievements.LoadUserAchievements(reader, VersionNumberFromLoad);

        }
        public void LoadSocials(BinaryReader binaryreader, int VersionNumberFromLoad, bool IsCloudSaveComparrisonLoad)
        {
            livestats = new User.LStats.LiveStats();
            HasSubAccountToRegisterOnServer = false;
            socialpaircontainer.LoadSocials(binaryreader, VersionNumberFromLoad);
            if (IsCloudSaveComparrisonLoad == false)
            {
                bool HasAnotherAccountToAddForServer = socialpaircontainer.HasAccountToRegisterOnSelvanexServer() || socialpaircontainer.GetSocialsNotRegisteredOnServer().Count > 0;
                if (HasAnotherAccountToAddForServer == true)
                {
                    HasSubAccountToRegisterOnServer = true;
                }
            }
            Achievements.LoadUserAchievements(binaryreader, VersionNumberFromLoad);

        }

        public void LoadV1Friends(Reader reader, int VersionNumberForLoad)
        {
            connectedPlayers.LoadConnectedPlayers(reader, VersionNumberForLoad);
        }


        public void SaveSocials(Writer writer)
        {
            socialpaircontainer.SaveSocials(writer);

            Achievements.SaveUserAchievements(writer);
        }
        public void SaveSocials(BinaryWriter binarywriter)
        {
            socialpaircontainer.SaveSocials(binarywriter);
            Achievements.SaveUserAchievements(binarywriter);
        }


        public void SaveV1(Writer writer)
        {

            connectedPlayers.SaveConnectedPlayers(writer);
        }
        public void SaveV1(BinaryWriter binarywriter)
        {
            connectedPlayers.SaveConnectedPlayers(binarywriter);
        }

        public void LoadV1(Reader reader, int VersionNumberFromLoad)
        {
            connectedPlayers = new ConnectedPlayers();
            connectedPlayers.LoadConnectedPlayers(reader, VersionNumberFromLoad);
        }
        public void LoadV1(BinaryReader binaryreader, int VersionNumberFromLoad)
        {
            connectedPlayers = new ConnectedPlayers();
            connectedPlayers.LoadConnectedPlayers(binaryreader, VersionNumberFromLoad);
        }



        public void SaveV2(Writer writer)
        {
            Partylists.SavePartyLists(writer);
            writer.WriteInt("p", SkippedSignIn.Length);
            for(int i = 0; i < SkippedSignIn.Length; i++)
            {
                writer.WriteBool("p", SkippedSignIn[i]);
            }
        }
        public void SaveV2(BinaryWriter binarywriter)
        {
            Partylists.SavePartyLists(binarywriter);
            binarywriter.Write(SkippedSignIn.Length);
            for (int i = 0; i < SkippedSignIn.Length; i++)
            {
                binarywriter.Write(SkippedSignIn[i]);
            }
        }

        public void LoadV2(Reader reader, int VersionForLoad)
        {
            Partylists.LoadPartyLists(reader, VersionForLoad);
            int count = 0;
            reader.ReadInt("p", ref count);
            for(int i = 0; i < count; i++)
            {
                reader.ReadBool("p", ref SkippedSignIn[i]);
            }
        }
        public void LoadV2(BinaryReader binaryreader, int VersionForLoad)
        {
            Partylists.LoadPartyLists(binaryreader, VersionForLoad);
            int count = 0;
            count = binaryreader.ReadInt32(); 
            for (int i = 0; i < count; i++)
            {
                SkippedSignIn[i] = binaryreader.ReadBoolean();
            }
        }


        public void SaveV4(Writer writer)
        {
            connectionswaitingtoBeAdded.SavePendingPlayers(writer);
        }
        public void SaveV4(BinaryWriter binarywriter)
        {
            connectionswaitingtoBeAdded.SavePendingPlayers(binarywriter);
        }

        public void LoadV4(Reader reader, int VersionNumberForLoad)
        {
            connectionswaitingtoBeAdded.LoadPendingPlayers(reader, VersionNumberForLoad);
        }
        public void LoadV4(BinaryReader binaryreader, int VersionNumberForLoad)
        {
            connectionswaitingtoBeAdded.LoadPendingPlayers(binaryreader, VersionNumberForLoad);
        }


        public void SaveV5(Writer writer)
        {
            pendingsandablemessages.SavePendingMessagesToSend(writer);
            socialpaircontainer.SaveV5(writer);
            pixmessages.SavePixMessages(writer);
        }
        public void SaveV5(BinaryWriter binarywriter)
        {
            pendingsandablemessages.SavePendingMessagesToSend(binarywriter);
            socialpaircontainer.SaveV5(binarywriter);
            pixmessages.SavePixMessages(binarywriter);
        }


        public void LoadV5(Reader reader, int VersionForLoad)
        {
            pendingsandablemessages.LoadPendingMessagesToSend(reader, VersionForLoad);
            socialpaircontainer.LoadV5(reader);
            pixmessages.LoadPixMessages(reader);

        }
        public void LoadV5(BinaryReader binaryreader, int VersionForLoad)
        {
            pendingsandablemessages.LoadPendingMessagesToSend(binaryreader, VersionForLoad);
            socialpaircontainer.LoadV5(binaryreader);
            pixmessages.LoadPixMessages(binaryreader);

        }

        public void LoadV6(Reader reader)
        {
            pixmessages.LoadConsumedMessages_UID(reader);
        }
        public void LoadV6(BinaryReader binaryreader)
        {
            pixmessages.LoadConsumedMessages_UID(binaryreader);
        }

        public void SaveV6(Writer writer)
        {
            pixmessages.SaveConsumedMessages_UID(writer);
        }
        public void SaveV6(BinaryWriter binarywriter)
        {
            pixmessages.SaveConsumedMessages_UID(binarywriter);
        }

        public void LoadV7(Reader reader, int VersionNumberForLoad)
        {
            subaccountdeltion.LoadSubAccountsToDelete(reader, VersionNumberForLoad);
            subaccountdeltion.DeleteAllFromServer(this);
        }
        public void LoadV7(BinaryReader binaryreader, int VersionNumberForLoad)
        {
            subaccountdeltion.LoadSubAccountsToDelete(binaryreader, VersionNumberForLoad);
            subaccountdeltion.DeleteAllFromServer(this);
        }
        public void SaveV7(Writer writer)
        {
            subaccountdeltion.SaveSubAccountsToDelete(writer);
        }
        public void SaveV7(BinaryWriter binarywriter)
        {
            subaccountdeltion.SaveSubAccountsToDelete(binarywriter);
        }



        public void LoadV9(Reader reader)
        {
            OldPixUIDs = new List<string>();
            int count = 0;
            reader.ReadInt("x", ref count);
            for(int i = 0; i < count; i++)
            {
                string loadthis = "";
                reader.ReadString("x", ref loadthis);
                OldPixUIDs.Add(loadthis);
            }
        }
        public void LoadV9(BinaryReader binaryreader)
        {
            OldPixUIDs = new List<string>();
            int count = 0;
            count = binaryreader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string loadthis = "";
                loadthis = binaryreader.ReadString();
                OldPixUIDs.Add(loadthis);
            }
        }



        public void SaveV9(Writer writer)
        {
            writer.Write("x", OldPixUIDs.Count);
            for(int i  = 0; i < OldPixUIDs.Count; i++)
            {
                writer.Write("x", OldPixUIDs[i]);
            }
        }
        public void SaveV9(BinaryWriter binarywriter)
        {
            binarywriter.Write(OldPixUIDs.Count);
            for (int i = 0; i < OldPixUIDs.Count; i++)
            {
                binarywriter.Write(OldPixUIDs[i]);
            }
        }


        public void LoadV10(Reader reader)
        {
            userEvents = new UserEvents(reader);
        }
        public void LoadV10(BinaryReader binaryreader)
        {
            userEvents = new UserEvents(binaryreader);
        }

        public void SaveV10(Writer writer)
        {
            userEvents.SaveUserEvents(writer);
        }
        public void SaveV10(BinaryWriter binarywriter)
        {
            userEvents.SaveUserEvents(binarywriter);
        }

        public void LoadV11(Reader reader)
        {
            HasTriedToSignInAtLeastOne = new bool[25];
            int count = 0;
            reader.ReadInt("f", ref count);
            for(int i = 0; i < count; i++)
            {
                reader.ReadBool("f", ref HasTriedToSignInAtLeastOne[i]);
            }

        }
        public void LoadV11(BinaryReader binaryreader)
        {
            HasTriedToSignInAtLeastOne = new bool[25];
            int count = 0;
            count = binaryreader.ReadInt32(); 
            for (int i = 0; i < count; i++)
            {
                HasTriedToSignInAtLeastOne[i] = binaryreader.ReadBoolean();
            }
        }

        public void SaveV11(Writer writer)
        {
            writer.WriteInt("f", HasTriedToSignInAtLeastOne.Length);
            for (int i = 0; i < HasTriedToSignInAtLeastOne.Length; i++)
            {
                writer.WriteBool("f", HasTriedToSignInAtLeastOne[i]);
            }
        }
        public void SaveV11(BinaryWriter binarywriter)
        {
            binarywriter.Write(HasTriedToSignInAtLeastOne.Length);
            for (int i = 0; i < HasTriedToSignInAtLeastOne.Length; i++)
            {
                binarywriter.Write(HasTriedToSignInAtLeastOne[i]);
            }
        }


        public void LoadV12(Reader reader)
        {
            DoNotTryToResignInToThis = new bool[25];
            int count = 0;
            reader.ReadInt("f", ref count);
            for (int i = 0; i < count; i++)
            {
                reader.ReadBool("f", ref DoNotTryToResignInToThis[i]);
            }
        }
        public void LoadV12(BinaryReader binaryreader)
        {
            DoNotTryToResignInToThis = new bool[25];
            int count = 0;
            count = binaryreader.ReadInt32(); 
            for (int i = 0; i < count; i++)
            {
                DoNotTryToResignInToThis[i] = binaryreader.ReadBoolean();
            }
        }

        public void SaveV12(Writer writer)
        {
            writer.WriteInt("f", DoNotTryToResignInToThis.Length);
            for (int i = 0; i < DoNotTryToResignInToThis.Length; i++)
            {
                writer.WriteBool("f", DoNotTryToResignInToThis[i]);
            }
        }
        public void SaveV12(BinaryWriter binarywriter)
        {
            binarywriter.Write(DoNotTryToResignInToThis.Length);
            for (int i = 0; i < DoNotTryToResignInToThis.Length; i++)
            {
                binarywriter.Write(DoNotTryToResignInToThis[i]);
            }
        }



        public void LoadV16(Reader reader)
        {
            promocodecontainer = new PromoCodeContainer(reader);
        }
        public void LoadV16(BinaryReader binaryreader)
        {
            promocodecontainer = new PromoCodeContainer(binaryreader);
        }

        public void SaveV16(Writer writer)
        {
            promocodecontainer.SavePromoCodeContainer(writer);
        }
        public void SaveV16(BinaryWriter binarywriter)
        {
            promocodecontainer.SavePromoCodeContainer(binarywriter);
        }

	}
}

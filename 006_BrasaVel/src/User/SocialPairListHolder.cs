using System;
using System.Collections.Generic;
using System.IO;
using GalvoVio;
using Spring;
using Spring.Comms;
using BrasaVel.Friends;
using System.Linq;

namespace BrasaVel.User
{
	/// <summary>
	/// Keeps at most one SocialPair per SocialType in normal use; AddSocialType updates an existing
	/// pair instead of adding a second.
	/// </summary>
	public class SocialPairListHolder
	{
		private List<SocialPair> socials;
		public string PrimaryDisplayName;
		public SocialManager_SocialType_Deprecate SourceOfDisplayName;

		public bool DisplayNameHasBeenUploadedToServer;//this is used to trigger a api key push of PrimaryDisplayname with the usual finally ingame names, after all is said and done;

		bool HasSelvanexID;


		public SocialPairListHolder()
		{
			PrimaryDisplayName = "";
			SourceOfDisplayName = SocialManager_SocialType_Deprecate.None;
			socials = new List<SocialPair>();
		}


		public bool HasPixID()
			{
			return HasSelvanexID;
					}
		
		public List<SocialType> GetAllAvaialbleSocials()
		{
			List<SocialType> outlist = new List<SocialType> ();
			for (int i = 0; i < socials.Count; i++) {
				outlist.Add (socials [i].GetThisSocialtype ());
			}
			return outlist;
		}



		/// <summary>
		/// Changes only a Selvanex pair whose UID matches the old id, and only the last such pair
		/// in the list.
		/// </summary>
		public bool PixIDWasChanged(string OldPixID, string NewPixID)
		{
			for (int i = socials.Count-1; i >-1 ; i--) {
				if (socials [i].UID == OldPixID) {
					if (socials [i].GetThisSocialtype () == SocialType.Selvanex) {
						socials [i].UID = NewPixID;
						return true;
					}
				}
			}

			return false;
		}


		/// <summary>
		/// Walks backwards so RemoveAt does not skip the element after a removed one.
		/// </summary>
		public bool TryToDeleteThisSocial(  SocialType socialtype )
		{
			int numdeleted = 0;
			for (int i = socials.Count-1; i >-1 ; i--) {
				if (socials [i].GetThisSocialtype () == socialtype) {
					numdeleted++;
					socials.RemoveAt (i);
				}
			}

			return (numdeleted>0);
		}

		public bool TryToDeleteThisSocial(  string _UID )
		{
			int numdeleted = 0;
			for (int i = socials.Count-1; i >-1 ; i--) {
				if (socials [i].UID == _UID) {
					numdeleted++;
					socials.RemoveAt (i);
				}
			}

			return (numdeleted>0);
		}

		/// <summary>
		/// Flags an account conflict when a stored Selvanex id differs from the one the server
		/// returned, marks the matching pair as registered, creates a Selvanex pair if none exists,
		/// then recomputes whether anything is still unregistered.
		/// </summary>
		public void JustRegsisteredThisSubAccountOnServer(SocialType socialtype, string OriginalSocialUID, string SelvanexUID,string PixAccessToken, ref bool ThisUserWantsToSave, ref bool HasSubAccountToRegisterOnServer, out bool JustGotPixID,UserData user)
		{

			bool JustRegisteredThisAccountOnTheServer = false;
			HasSubAccountToRegisterOnServer = false;
			JustGotPixID = false;

			bool HasASelvanexID = false;
			for (int i = 0; i < socials.Count; i++) {
				if (socials [i].GetThisSocialtype () == SocialType.Selvanex) {
					HasASelvanexID = true;
					if (SelvanexUID != null  && SelvanexUID != "" && socials [i].UID != SelvanexUID) {

						string FacebookID = "";
						bool hasFacebook = false;
						// The OpenID pair's UID is the one passed as the Facebook id; it stays
						// empty if there is no OpenID pair.
						SocialPair thispair = GetThisSocialPair(SocialType.OpenID, out hasFacebook);
						if (hasFacebook) {
							FacebookID = thispair.UID;
						}

						BrasaVel.AccountConflict.AccountConflictStatus.SetAccountConflict (socials [i].UID, SelvanexUID, FacebookID);

					}
				}
			}


			for (int i = 0; i < socials.Count; i++) {
					if (socials [i].GetThisSocialtype () == socialtype && socials [i].UID == OriginalSocialUID) {
						socials [i].RegisteredWithServer = true;
						ThisUserWantsToSave = true;
						JustRegisteredThisAccountOnTheServer = true;
					}
			
				}
				
			if (HasASelvanexID == false) {


				// Added as already registered, since the id came from the server.
				AddSocialType (SocialType.Selvanex, "", SelvanexUID, PixAccessToken, false,user.Partylists,true);
				JustGotPixID = true;
				ThisUserWantsToSave = true;
			}

			// Recomputed after the Selvanex pair may have been added, so the new pair is counted
			// too.
			HasSubAccountToRegisterOnServer=false;
			for (int i = 0; i < socials.Count; i++) {
				if(socials [i].RegisteredWithServer==false)
		        {
					HasSubAccountToRegisterOnServer=true;
				}
			}




		}



		public List<SocialPair> GetAllAvaialbleSocialPairs()
		{

			return socials;
		}

		/// <summary>
		/// If the type exists with a different UID, the UID is replaced and Selvanex changes are
		/// also pushed into partylists; without UpdateUIDIfConflicted the display name and token
		/// are reset too and the pair must register again.
		/// </summary>
		public void AddSocialType(SocialType socialtype,string DisplayName, string UID, string AccessToken , bool UpdateUIDIfConflicted,PartyLists partylists, bool GotFromServer = false)
		{
			bool socialtypealreadyexistsinlist = false;

			for (int i = 0; i < socials.Count; i++) {
				if (socials [i].GetThisSocialtype () == socialtype) {
					socialtypealreadyexistsinlist = true;

					if (UID != socials [i].UID) {
						if (UpdateUIDIfConflicted) {
							//This is ghosted usually in an addsocial type where it is called externally this is just when its called from ncess.
							if(socialtype == SocialType.Selvanex && partylists!=null)
							{//a Selvanex ID cahnged typically this is because sometimes we are completely hadnibng it whne adding new socials here and replacing the pixID in the parlysts customer is importnat
								partylists.ReplaceThisPixID(socials [i].UID,UID);
							}
							socials [i].UID = UID;
							socials [i].UID = UID;
						} else {
							//This is ghosted usually in an addsocial type where it is called externally this is just when its called from ncess.
							if(socialtype == SocialType.Selvanex && partylists!=null)
							{//a Selvanex ID cahnged typically this is because sometimes we are completely hadnibng it whne adding new socials here and replacing the pixID in the parlysts customer is importnat
								partylists.ReplaceThisPixID(socials [i].UID,UID);
							}
							socials [i].UID = UID;
							socials [i].SetDisplayName (DisplayName);
							socials [i].SetAccessTokenForTheFirstTime (AccessToken);
							socials [i].RegisteredWithServer = false;
			
						}
					}
				}
			}
			if (socialtypealreadyexistsinlist == false) {

				SocialPair newsocial = new SocialPair (socialtype, UID, DisplayName, AccessToken);
				newsocial.RegisteredWithServer = GotFromServer;
				socials.Add (newsocial);
				if (socialtype == SocialType.Selvanex) {
					HasSelvanexID = true;
				}
			}

			// The first non-empty display name set becomes the primary one; later calls never
			// overwrite it.
			if (string.IsNullOrEmpty (PrimaryDisplayName) || PrimaryDisplayName.Length < 1) {
				PrimaryDisplayName = DisplayName;
					
			}

		}



		/// <summary>
		/// Ghost, Selvanex and OpenID are left out here; HasAccountToRegisterOnSelvanexServer
		/// covers Selvanex and OpenID instead.
		/// </summary>
		public List<SocialType> GetSocialsNotRegisteredOnServer()
		{
			List<SocialType> outlist = new List<SocialType> ();
			for (int i = 0; i < socials.Count; i++) {
				if (socials [i].RegisteredWithServer == false) {
					if (socials [i].GetThisSocialtype () != SocialType.Ghost &&
						socials [i].GetThisSocialtype () != SocialType.Selvanex &&
						socials [i].GetThisSocialtype () != SocialType.OpenID) {
						outlist.Add (socials [i].GetThisSocialtype ());
					}
				}
			}
			return outlist;
		}

		public SocialPair GetThisSocialPair(SocialType socialtype, out bool HasThisSocial )
		{
			HasThisSocial = false;
			for (int i = 0; i < socials.Count; i++) {
				if (socials [i].GetThisSocialtype () == socialtype) {
					HasThisSocial =true;
					return socials [i];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns whether a pair matches both type and UID, and updates its display name as a side
		/// effect unless told not to; an empty new name is ignored.
		/// </summary>
		public bool AlreadyHasThisUID(SocialType socialtype, string UID, string DisplayName_NotChecked,bool DoNotChangeDisplayNameIfDifferent = false )
		{
			bool boolAlreadyHasThisUID = false;
			for (int i = 0; i < socials.Count; i++) {
				if (socials [i].GetThisSocialtype () == socialtype && socials [i].UID == UID) {
					if (DoNotChangeDisplayNameIfDifferent == false) {
						if (DisplayName_NotChecked != socials [i].GetDisplayName ()) {

							// DisplayName_NotChecked must not be null, or Length throws.
							if (DisplayName_NotChecked.Length > 0) {
								socials [i].SetDisplayName (DisplayName_NotChecked);
							}
						}
					}
					boolAlreadyHasThisUID = true;
				}
			}
			return boolAlreadyHasThisUID;
		}


		/// <summary>
		/// Version 0 files end after the pairs; from version 1 the display name source and primary
		/// name follow and must be read in that order.
		/// </summary>
		public void LoadSocials(Reader reader, int VersionNumberFromLoad)
		{
			int socialslistcount = 0;
			HasSelvanexID = false;
			socials = new List<SocialPair> ();
			reader.ReadInt ("s", ref socialslistcount);
			for (int i = 0; i < socialslistcount; i++) {
				
				SocialPair newsocial = new SocialPair ();
				newsocial.LoadSocialPair (reader, VersionNumberFromLoad);
				socials.Add (newsocial);
				if (newsocial.GetThisSocialtype () == SocialType.Selvanex) {
					HasSelvanexID = true;
				}
			}

			if (VersionNumberFromLoad > 0) {
				LoadSocialsV1 (reader);
			}


		}

		public void LoadSocials(BinaryReader binaryreader, int VersionNumberFromLoad)
		{
			int socialslistcount = 0;
			HasSelvanexID = false;
			socials = new List<SocialPair> ();
			socialslistcount = binaryreader.ReadInt32 ();
			for (int i = 0; i < socialslistcount; i++) {

				SocialPair newsocial = new SocialPair ();
				newsocial.LoadSocialPair (binaryreader, VersionNumberFromLoad);
				socials.Add (newsocial);
				if (newsocial.GetThisSocialtype () == SocialType.Selvanex) {
					HasSelvanexID = true;
				}
			}

			if (VersionNumberFromLoad > 0) {
				LoadSocialsV1 (binaryreader);
			}


		}

		public bool HasAccountToRegisterOnSelvanexServer()
		{

			bool HasSelvanexServerUnregisteredAccount=false;
			for (int i = 0; i < socials.Count; i++) {
				if (socials [i].RegisteredWithServer == false) {
					if (socials [i].GetThisSocialtype () == SocialType.Selvanex || socials [i].GetThisSocialtype () == SocialType.OpenID) {
						HasSelvanexServerUnregisteredAccount = true;
					}
				}
			}return HasSelvanexServerUnregisteredAccount;
		}

		void LoadSocialsV1(Reader reader)
		{
			int sourceofdisplaynameasint=0;
			reader.ReadInt ("s", ref sourceofdisplaynameasint);
			SourceOfDisplayName = (SocialManager_SocialType_Deprecate)sourceofdisplaynameasint;
			reader.ReadString ("s", ref PrimaryDisplayName);

		}

		void LoadSocialsV1(BinaryReader binaryreader)
		{ int sourceofdisplaynameasint=0;
			sourceofdisplaynameasint = binaryreader.ReadInt32 ();
			SourceOfDisplayName = (SocialManager_SocialType_Deprecate)sourceofdisplaynameasint;
			PrimaryDisplayName = (binaryreader.ReadString ());

		}

		/// <summary>
		/// Also refreshes HasSelvanexID as it goes, since a Selvanex pair can exist without having
		/// set the flag.
		/// </summary>
		public void SaveSocials(Writer writer)
		{
			writer.WriteInt ("s", socials.Count);
			for (int i = 0; i < socials.Count; i++) {
				socials [i].SaveSocialPair (writer);
				if (socials [i].GetThisSocialtype () == SocialType.Selvanex) {
					HasSelvanexID = true;
				}

			}
			writer.WriteInt("s",(int)SourceOfDisplayName);
			writer.WriteString ("s", PrimaryDisplayName);

		}

		public void SaveSocials(BinaryWriter binarywriter)
		{
			binarywriter.Write (socials.Count);
			for (int i = 0; i < socials.Count; i++) {
				socials [i].SaveSocialPair ( binarywriter);
				if (socials [i].GetThisSocialtype () == SocialType.Selvanex) {
					HasSelvanexID = true;
				}

			}
			binarywriter.Write((int)SourceOfDisplayName);
			binarywriter.Write (PrimaryDisplayName);

		}


		/// <summary>
		/// Written separately from SaveSocials; its position in the file is set by whichever caller
		/// writes the version 5 data.
		/// </summary>
		public void SaveV5(Writer writer)
		{
			writer.WriteBool ("s",DisplayNameHasBeenUploadedToServer);

		}

		public void SaveV5(BinaryWriter binarywriter)
		{
			binarywriter.Write ( DisplayNameHasBeenUploadedToServer);

		}

		public void LoadV5(Reader reader)
		{
			reader.ReadBool ("s",ref DisplayNameHasBeenUploadedToServer);
		}

		public void LoadV5(BinaryReader binaryreader)
		{
			DisplayNameHasBeenUploadedToServer=binaryreader.ReadBoolean ();
		}
	}
}

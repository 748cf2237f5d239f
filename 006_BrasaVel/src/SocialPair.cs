/*
 * Holds one linked social account for a user: its identifier, display name, access token, social
 * type and whether it has been registered with the server. A pair is saved and restored either
 * through the Writer/Reader pair or through BinaryWriter/BinaryReader. Each load method reads
 * fields in the same order its matching save writes them: UID, display name, token, type as an
 * int, then the registration flag. Loading takes the version the data was saved with, so that
 * older saves stay readable.
 */
using System.IO;
using GalvoVio;
using Spring.Comms;

namespace BrasaVel
{
	public class SocialPair
	{
		public string UID;
		private string DisplayName;
		private string AccessToken;
		private SocialType socialtype;
		public bool RegisteredWithServer;
		
		public SocialPair()
		{

		}

		/// <summary>
		/// Copies only the UID, social type and display name; AccessToken and RegisteredWithServer
		/// keep their default values in the new instance.
		/// </summary>
		public SocialPair(SocialPair socialpairtodeepcopy)
		{
			UID = socialpairtodeepcopy.UID;
			socialtype = socialpairtodeepcopy.GetThisSocialtype();
			DisplayName = socialpairtodeepcopy.GetDisplayName();
		}
		
		public SocialPair(Reader reader,int VersionNumberForLoad)
		{
			LoadSocialPair(reader, VersionNumberForLoad);
		}

		public SocialPair(BinaryReader binaryreader, int VersionNumberForLoad)
		{
			LoadSocialPair(binaryreader, VersionNumberForLoad);
		}

		/// <summary>
		/// Matches each deprecated value to the SocialType case of the same name rather than by
		/// number, so the two enums' numbering can differ; any unrecognised value falls back to
		/// SocialType.None.
		/// </summary>
		public static SocialType GetSocialManager_SocialType_DeprecateToSocialType(SocialManager_SocialType_Deprecate social)
		{
			switch (social)
			{
				case SocialManager_SocialType_Deprecate.CampaignClicker_UID: return SocialType.CampaignClicker;
				case SocialManager_SocialType_Deprecate.DIF_UID: return SocialType.Dif;
				case SocialManager_SocialType_Deprecate.EmailAddress: return SocialType.EmailAddress;
				case SocialManager_SocialType_Deprecate.Facebook: return SocialType.Facebook;
				case SocialManager_SocialType_Deprecate.FriendCode: return SocialType.FriendCode;
				case SocialManager_SocialType_Deprecate.Game: return SocialType.Game;
				case SocialManager_SocialType_Deprecate.GooglePlayServices: return SocialType.GooglePlayServices;
				case SocialManager_SocialType_Deprecate.IOS_GameCentre: return SocialType.IOS_GameCentre;
				case SocialManager_SocialType_Deprecate.None: return SocialType.None;
				case SocialManager_SocialType_Deprecate.PhoneNumber: return SocialType.PhoneNumber;
				case SocialManager_SocialType_Deprecate.Selvanex: return SocialType.Selvanex;
				case SocialManager_SocialType_Deprecate.Steam: return SocialType.Steam;
				default: return SocialType.None;
			}
		}

		/// <summary>
		/// New pairs always start unregistered, and the token is an empty string when the caller
		/// gives none.
		/// </summary>
		public SocialPair(SocialType _socialtype, string _UID, string _DisplayName, string _AccessToken = "")
		{
			RegisteredWithServer = false;
			socialtype = _socialtype;
			UID = _UID;
			DisplayName = _DisplayName;
			AccessToken = _AccessToken;
		}
		
		public void SetAccessTokenForTheFirstTime(string aToken)
		{
			AccessToken = aToken;
		}

		public string GetAccessToken()
		{
			return AccessToken;
		}

		public void SaveSocialPair(Writer writer)
		{
			writer.WriteString("s", UID);
			writer.WriteString("s", DisplayName);
			writer.WriteString("s", AccessToken);
			writer.WriteInt("s", (int)socialtype);
			writer.WriteBool("s", RegisteredWithServer);
		}

		/// <summary>
		/// Null strings are written as empty strings, so a pair saved with a null UID loads back
		/// with an empty UID rather than null.
		/// </summary>
		public void SaveSocialPair(BinaryWriter binarywriter)
		{
			binarywriter.Write(UID ?? string.Empty);
			binarywriter.Write(DisplayName ?? string.Empty);
			binarywriter.Write(AccessToken ?? string.Empty);
			binarywriter.Write((int)socialtype);
			binarywriter.Write(RegisteredWithServer);
		}

		public SocialType GetThisSocialtype()
		{
			return socialtype;
		}

		public string GetDisplayName()
		{
			return DisplayName;
		}

		public void SetDisplayName(string NewName)
		{
			DisplayName = NewName;
		}

		/// <summary>
		/// The version passed in must be the one the data was saved with, because the version
		/// decides how the type int is read and whether a registration flag follows it.
		/// </summary>
		public void LoadSocialPair(Reader reader,int VersionNumberForLoad)
		{
			reader.ReadString("s", ref UID);
			reader.ReadString("s", ref DisplayName);
			reader.ReadString("s", ref AccessToken);
			int HoldSTypeInt = 0;
			reader.ReadInt("s", ref HoldSTypeInt);

			
				// For example, with version 1 a stored Steam value is cast to the deprecated enum
				// and translated by name, while with version 2 or later the int is cast straight
				// to SocialType.
				if (VersionNumberForLoad < 2)
				{
					socialtype = GetSocialManager_SocialType_DeprecateToSocialType((SocialManager_SocialType_Deprecate)HoldSTypeInt);
				}
				else
				{
					socialtype = (SocialType)HoldSTypeInt;
				}

				// At exactly version 2 no flag is read, so RegisteredWithServer keeps whatever
				// value it had, which is false for a freshly constructed pair.
				if (VersionNumberForLoad > 2)
				{
					reader.ReadBool("s", ref RegisteredWithServer);
				}

		}

		/// <summary>
		/// Mirrors the Reader overload field for field, for data written by the BinaryWriter save.
		/// </summary>
		public void LoadSocialPair(BinaryReader binaryreader, int VersionNumberForLoad)
		{
			UID = (binaryreader.ReadString());
			DisplayName = (binaryreader.ReadString());
			AccessToken = (binaryreader.ReadString());
			int HoldSTypeInt = 0;
			HoldSTypeInt = (binaryreader.ReadInt32());

			
				if (VersionNumberForLoad < 2)
				{
					socialtype = GetSocialManager_SocialType_DeprecateToSocialType((SocialManager_SocialType_Deprecate)HoldSTypeInt);
				}
				else
				{
					socialtype = (SocialType)HoldSTypeInt;
				}

				if (VersionNumberForLoad > 2)
				{
					RegisteredWithServer = (binaryreader.ReadBoolean());
				}
		}
	}
}

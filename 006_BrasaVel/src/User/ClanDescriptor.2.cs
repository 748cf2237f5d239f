/*
 * Keeps one clan's name, id, whether the local player belongs to it and that player's role, plus
 * three lists of user ids split into leaders, moderators and members. Membership queries and edits
 * scan those lists in leader, moderator, member order and stop at the first match, and
 * UpdateUserRole is built from IsUserInAnyOfTheList and RemoveThisUser. There are two save methods
 * and two load methods, one pair for the GalvoVio writer and reader and one pair for BinaryWriter
 * and BinaryReader. Both pairs use the same field order: the header fields, then each list as a
 * count followed by that many ids. A load must use the same form as the save that wrote the data,
 * because neither save writes a marker saying which form it used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.Comms;
using GalvoVio;


namespace BrasaVel.User
{
	/// <summary>
	/// This is a system that adds a lot of ability to store who is in what clan and if the player is one of those players...
	/// As is booleans only load in the same order as they save therefore add any new variables to the endo fo the Savefile and Loadfile functions
	/// </summary>
	public class ClanDescriptor 
	{
		public string ClanName;
		public string ClanID;
		public bool ClanContainsPlayer;

		/// <summary>
		/// Role of the local player, written as its int value when saved; none of the list methods
		/// read or change it.
		/// </summary>
		public PartyUserRole playerrole;
		/// <summary>
		/// Ids stay in insertion order, and nothing here stops one id from appearing in several
		/// lists or twice in one list, so lookups return the first hit.
		/// </summary>
		public List<string> PixUIDS_OfLeaders;
		public List<string> PixUIDS_OfModerators;
		public List<string> PixUIDS_OfMembers;

		int Version = 1;//version1 just added playerrole.

		/// <summary>
		/// Starts with three empty lists so that queries and saves work on a new instance before
		/// any load; the name, id and role keep their default values.
		/// </summary>
		public ClanDescriptor ()
		{

			PixUIDS_OfLeaders = new List<string> ();
			PixUIDS_OfModerators = new List<string> ();
			PixUIDS_OfMembers = new List<string> ();
		}


		/// <summary>
		/// Returns Leader if the id is in the leader list, otherwise Member if it is in the member
		/// list, otherwise None; ids are compared by ordinal string equality.
		/// </summary>
		public PartyUserRole GetPlayerRole(string UID)
		{
			for (int i = 0; i < PixUIDS_OfLeaders.Count; i++) {
				if (PixUIDS_OfLeaders [i] == UID) {
					return PartyUserRole.Leader;
				}
			}
			for (int i = 0; i < PixUIDS_OfMembers.Count; i++) {
				if (PixUIDS_OfMembers [i] == UID) {
					return PartyUserRole.Member;
				}
			}

			return PartyUserRole.None;
		}

		public bool IsUserInAnyOfTheList(string UID)
		{
			for (int i = 0; i < PixUIDS_OfLeaders.Count; i++) {
				if (PixUIDS_OfLeaders [i] == UID) {
					return true;
				}
			}
			for (int i = 0; i < PixUIDS_OfModerators.Count; i++) {
				if (PixUIDS_OfModerators [i] == UID) {
					return true;
				}
			}
			for (int i = 0; i < PixUIDS_OfMembers.Count; i++) {
				if (PixUIDS_OfMembers [i] == UID) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes only the first occurrence found, searching leaders, then moderators, then
		/// members. A copy of the id in a later list stays. RemoveAt does not upset the loop index
		/// because the method returns right after it.
		/// </summary>
		public bool RemoveThisUser(string UID)
		{
			for (int i = 0; i < PixUIDS_OfLeaders.Count; i++) {
				if (PixUIDS_OfLeaders [i] == UID) {
					PixUIDS_OfLeaders.RemoveAt (i);
					return true;
				}
			}
			for (int i = 0; i < PixUIDS_OfModerators.Count; i++) {
				if (PixUIDS_OfModerators [i] == UID) {
					PixUIDS_OfModerators.RemoveAt (i);
					return true;
				}
			}
			for (int i = 0; i < PixUIDS_OfMembers.Count; i++) {
				if (PixUIDS_OfMembers [i] == UID) {
					PixUIDS_OfMembers.RemoveAt (i);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false when the id is in no list; otherwise the user is removed from one list and
		/// added again only for Leader, Admin or Member, so any other role leaves them in no list but
		/// still returns true.
		/// </summary>
		public bool UpdateUserRole(string UID, PartyUserRole role)
		{
			// Example: promoting a member to Admin first finds the id, then removes it from the
			// member list, then appends it to the moderator list, so it ends up last in that list.
			bool IsUserInTheList = IsUserInAnyOfTheList (UID);
			if (!IsUserInTheList) {
				return false;
			}
			else{

				// The removal comes before the add so that an id moving between lists is not left
				// in both.
				RemoveThisUser (UID);
				if (role == PartyUserRole.Leader) {
					PixUIDS_OfLeaders.Add (UID);
				} else if (role == PartyUserRole.Admin) {
					PixUIDS_OfModerators.Add (UID);
				} else if (role == PartyUserRole.Member) {
					PixUIDS_OfMembers.Add (UID);
				}
			}
				return true;
		}


		/// <summary>
		/// Writes the header fields, then each list as its count followed by its ids, every value
		/// under the key "p". With leaders [a], no moderators and members [b, c], the list part is
		/// 1, a, 0, 2, b, c. LoadClanDescriptor(Reader) reads back in exactly this order.
		/// </summary>
		public void SaveClanDescriptor(GalvoVio.Writer writer)
		{
			writer.WriteString ("p", ClanName);
			writer.WriteString ("p", ClanID);
			writer.WriteBool ("p", ClanContainsPlayer);
			writer.WriteInt("p",(int)playerrole);

			writer.WriteInt ("p",PixUIDS_OfLeaders.Count);
			for(int i = 0;i<PixUIDS_OfLeaders.Count;i++)
			{
				writer.WriteString("p",PixUIDS_OfLeaders[i]);
			}

			writer.WriteInt ("p",PixUIDS_OfModerators.Count);
			for(int i = 0;i<PixUIDS_OfModerators.Count;i++)
			{
				writer.WriteString("p",PixUIDS_OfModerators[i]);
			}

			writer.WriteInt ("p",PixUIDS_OfMembers.Count);
			for(int i = 0;i<PixUIDS_OfMembers.Count;i++)
			{
				writer.WriteString("p",PixUIDS_OfMembers[i]);
			}
		}

		/// <summary>
		/// Uses the same layout as the GalvoVio save. BinaryWriter writes each string with a length
		/// prefix and throws on a null string, so ClanName, ClanID and every id must be non-null
		/// here.
		/// </summary>
		public void SaveClanDescriptor(BinaryWriter binarywriter)
		{
			binarywriter.Write ( ClanName);
			binarywriter.Write ( ClanID);
			binarywriter.Write ( ClanContainsPlayer);
			binarywriter.Write ((int)playerrole);

			binarywriter.Write (PixUIDS_OfLeaders.Count);
			for(int i = 0;i<PixUIDS_OfLeaders.Count;i++)
			{
				binarywriter.Write(PixUIDS_OfLeaders[i]);
			}

			binarywriter.Write (PixUIDS_OfModerators.Count);
			for(int i = 0;i<PixUIDS_OfModerators.Count;i++)
			{
				binarywriter.Write(PixUIDS_OfModerators[i]);
			}

			binarywriter.Write (PixUIDS_OfMembers.Count);
			for(int i = 0;i<PixUIDS_OfMembers.Count;i++)
			{
				binarywriter.Write(PixUIDS_OfMembers[i]);
			}
		}



		/// <summary>
		/// Overwrites every field from the reader in save order. The role int is cast without a
		/// range check, so an unknown number becomes an unnamed enum value.
		/// </summary>
		public void LoadClanDescriptor(GalvoVio.Reader reader)
		{
			reader.ReadString ("p", ref ClanName);
			reader.ReadString ("p", ref ClanID);
			reader.ReadBool ("p",ref ClanContainsPlayer);
			int PartyUserRoleAsInt = 0;
			reader.ReadInt ("p", ref PartyUserRoleAsInt);
			playerrole = (PartyUserRole)PartyUserRoleAsInt;

			// New lists are created before reading, so a load replaces any earlier contents
			// instead of appending to them.
			PixUIDS_OfLeaders = new List<string> ();
			PixUIDS_OfModerators = new List<string> ();
			PixUIDS_OfMembers = new List<string> ();

			int PixUIDS_OfLeadersCount = 0;
			reader.ReadInt ("p",ref PixUIDS_OfLeadersCount);
			for(int i = 0;i< PixUIDS_OfLeadersCount;i++)
			{
				string PixUIDS_OfLeadersInList = string .Empty;
				reader.ReadString("p",ref PixUIDS_OfLeadersInList);
				// A null or empty id stops the load with a plain Exception. By then the header
				// fields and any earlier lists have already been overwritten, so the object is
				// left partly loaded.
				if (String.IsNullOrEmpty (PixUIDS_OfLeadersInList)) {
					throw new System.Exception ();
				}
				PixUIDS_OfLeaders.Add(PixUIDS_OfLeadersInList);
			}

			int PixUIDS_OfModeratorCount = 0;
			reader.ReadInt ("p",ref PixUIDS_OfModeratorCount);
			for(int i = 0;i< PixUIDS_OfModeratorCount;i++)
			{
				string PixUIDS_OfModeratorsInList = string .Empty;
				reader.ReadString("p",ref PixUIDS_OfModeratorsInList);
				if (String.IsNullOrEmpty (PixUIDS_OfModeratorsInList)) {
					throw new System.Exception ();
				}
				PixUIDS_OfModerators.Add(PixUIDS_OfModeratorsInList);
			}

			int PixUIDS_OfMemberCount = 0;
			reader.ReadInt ("p",ref PixUIDS_OfMemberCount);
			for(int i = 0;i< PixUIDS_OfMemberCount;i++)
			{
				string PixUIDS_OfMembersInList = string .Empty;
				reader.ReadString("p",ref PixUIDS_OfMembersInList);
				if (String.IsNullOrEmpty (PixUIDS_OfMembersInList)) {
					throw new System.Exception ();
				}
				PixUIDS_OfMembers.Add(PixUIDS_OfMembersInList);
				
			}

		}

		/// <summary>
		/// Reads the BinaryWriter layout. A count that runs past the end of the stream makes
		/// BinaryReader throw EndOfStreamException partway through.
		/// </summary>
		public void LoadClanDescriptor(BinaryReader binaryreader)
		{
			ClanName = binaryreader.ReadString ();
			ClanID = (binaryreader.ReadString ());
			ClanContainsPlayer = binaryreader.ReadBoolean ();
			int playerroleInt = 0;
			playerroleInt =(binaryreader.ReadInt32 ());
			playerrole = (PartyUserRole)playerroleInt;

			PixUIDS_OfLeaders = new List<string> ();
			PixUIDS_OfModerators = new List<string> ();
			PixUIDS_OfMembers = new List<string> ();

			int PixUIDS_OfLeadersCount = 0;
			PixUIDS_OfLeadersCount =(binaryreader.ReadInt32 ());
			for(int i = 0;i< PixUIDS_OfLeadersCount;i++)
			{
				string PixUIDS_OfLeadersInList = string .Empty;
				PixUIDS_OfLeadersInList=binaryreader.ReadString();
				// Uses the same empty-id rule as the GalvoVio load, with the same partly loaded
				// result.
				if (String.IsNullOrEmpty (PixUIDS_OfLeadersInList)) {
					throw new System.Exception ();
				}
				PixUIDS_OfLeaders.Add(PixUIDS_OfLeadersInList);
			}

			int PixUIDS_OfModeratorCount = 0;
			PixUIDS_OfModeratorCount=(binaryreader.ReadInt32 ());
			for(int i = 0;i< PixUIDS_OfModeratorCount;i++)
			{
				string PixUIDS_OfModeratorsInList = string .Empty;
				PixUIDS_OfModeratorsInList=(binaryreader.ReadString());
				if (String.IsNullOrEmpty (PixUIDS_OfModeratorsInList)) {
					throw new System.Exception ();
				}
				PixUIDS_OfModerators.Add(PixUIDS_OfModeratorsInList);
			}

			int PixUIDS_OfMemberCount = 0;
			PixUIDS_OfMemberCount=(binaryreader.ReadInt32 ());
			for(int i = 0;i< PixUIDS_OfMemberCount;i++)
			{
				string PixUIDS_OfMembersInList = string .Empty;
				PixUIDS_OfMembersInList=(binaryreader.ReadString());
				if (String.IsNullOrEmpty (PixUIDS_OfMembersInList)) {
					throw new System.Exception ();
				}
				PixUIDS_OfMembers.Add(PixUIDS_OfMembersInList);

			}

		}
	}
}

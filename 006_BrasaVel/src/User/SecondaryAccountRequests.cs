/*
 * Buffers, in static fields, social accounts that the server reported as added to an existing
 * user, and passes them to a UserData on the next update. StoreSecondaryAccount records each reply
 * and marks that a result arrived. UpdateSecondaryAccountRequests then adds each stored social to
 * the user and resets the buffer.
 */
using System.Collections.Generic;
using BrasaVel.Friends;
using Spring.Comms;
using BrasaVel.Server;

namespace BrasaVel.User
{
	class SecondaryAccountInfo
	{
		public string SubAccountUID;
		public string PixUID;
		public SocialType socialtype;

		public SecondaryAccountInfo(string _SubAccountUID, string _PixUID,SocialType _socialtype)
		{
			SubAccountUID = _SubAccountUID;
			PixUID = _PixUID;
			socialtype = _socialtype;
		}
	}



	//This handles the case when you login with a socialtype that does not currently have an account so we simply want to add the socialtype to the account.

	class SecondaryAccountRequests
	{
		/// <summary>
		/// Shared by all callers; it is created on the first stored reply and replaced by an empty
		/// list after each flush.
		/// </summary>
		private static List<SecondaryAccountInfo> socialapairsreturned;

		private static bool ResultRecieved = false;
		private static ServerRequestErrorType error;

		internal static void StoreSecondaryAccount(string OwnerPixUID, SocialType SubAccountSocialType, string SecondaryUID, ServerRequestErrorType _error)
		{
			error = _error;
			if (socialapairsreturned == null) {
				socialapairsreturned = new List<SecondaryAccountInfo> ();
			}
			ResultRecieved = true;

			// A failed reply still sets ResultRecieved, so the next update returns true even
			// though it adds nothing.
			if (_error == ServerRequestErrorType.None) {
				socialapairsreturned.Add (new SecondaryAccountInfo (SecondaryUID, OwnerPixUID, SubAccountSocialType));

			}


		}

		internal static bool UpdateSecondaryAccountRequests(UserData user)
		{
			if (ResultRecieved) {
				

				// Walks the list from last to first, so the most recent reply is added first.
				for (int i = socialapairsreturned.Count - 1; i > -1; i--) {


					user.AddSocialType (socialapairsreturned [i].socialtype, "", socialapairsreturned [i].SubAccountUID, "",true);

				}

				socialapairsreturned = new List<SecondaryAccountInfo>();
				ResultRecieved = false;

				return true;
			} else {

				return false;
			}

		}
	}

}

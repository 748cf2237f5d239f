using BrasaVel;
using BrasaVel.ServerQuery;
using SEngine.Player;

namespace Spring.UI.Popup
{
	/// <summary>
	/// Adds the friend of a code: the player's own code only gets a message, any other goes to
	/// UserData.AddUserFromFriendCode, and the popup shows the server's answer to it once the
	/// social manager has it.
	/// </summary>
	internal class AddFriendWithCodePopup : PopupDialogBase
	{
		private bool WaitingForResult;

		public AddFriendWithCodePopup(string FriendCode, SocialManagerMain socialmanager) : base(socialmanager.GetUser().CheckIsThisMyFriendCode(FriendCode) ? "That is your own friend code!" : "Looking for " + FriendCode + "...", 512f, 384f)
		{
			if (!socialmanager.GetUser().CheckIsThisMyFriendCode(FriendCode))
			{
				// Answers to earlier codes are not this one's.
				ServerRequestPublicStatue.serversresults.RemoveAll(entry => entry.serverrequesttype == CurrentServerRequestType.GettingFriendByFriendCode);
				socialmanager.GetUser().AddUserFromFriendCode(FriendCode);
				WaitingForResult = true;
			}
			AddButton("OK", true);
		}

		internal override bool UpdatePopupDialogBase(Player player, SocialManagerMain socialmanager, float DeltaTime, bool backButtonPressed)
		{
			for (int i = 0; WaitingForResult && i < ServerRequestPublicStatue.serversresults.Count; i++)
			{
				ServerResultsEntry entry = ServerRequestPublicStatue.serversresults[i];
				if (entry.serverrequesttype == CurrentServerRequestType.GettingFriendByFriendCode)
				{
					ServerRequestPublicStatue.serversresults.RemoveAt(i);
					WaitingForResult = false;
					if (entry.error == ServerCommunicationErrorType.SUCCESS)
					{
						SetText("Friend added!");
					}
					else if (entry.error == ServerCommunicationErrorType.NotFound)
					{
						SetText("No player has that friend code.");
					}
					else
					{
						SetText("Could not reach the server. Please try again later.");
					}
				}
			}
			return base.UpdatePopupDialogBase(player, socialmanager, DeltaTime, backButtonPressed);
		}
	}
}

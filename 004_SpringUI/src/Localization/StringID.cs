namespace Spring.UI.Localization
{
	/// <summary>
	/// The overlay's texts in TextDB. Count gives the number of texts, so new ids go before it.
	/// </summary>
	internal enum StringID
	{
		Cancel,
		RemoveFriends,
		Friends,
		FriendsList,
		AddInstructions,
		NotSignedIn,
		AddFacebookFriends,
		WaitingForServer,
		GoToLoginPageButton,
		Waiting,
		Visitstore,
		SignInHeader,
		GameLinkedHeader,
		VikingHint,
		VikingNowUnlocked,
		DownloadToLink,
		SuccessfulLink,
		MemberRole,
		LeaderRole,
		CreateClanButton,
		FindClanByID,
		ViewMyClanButton,
		TRC_UseTouchScreen,
		Count
	}
}

namespace BrasaVel
{
    /// <summary>
    /// Result of a platform or server call as the social layer reports it to its callers.
    /// </summary>
    public enum ServerCommunicationErrorType
    {
        None,
        SUCCESS,
        UnknownError,
        NotFound,
    }

    /// <summary>
    /// Sign-in progress of one social, polled each tick by SocialSignIn.
    /// </summary>
    public enum SocialSignInStateAndeErrors
    {
        None,
        SigningIn,
        SignInSuccess,
        SigninInFailed,
        UserCancelled,
    }

    /// <summary>
    /// The social types of saves older than version 2; loads map them onto SocialType.
    /// </summary>
    public enum SocialManager_SocialType_Deprecate
    {
        None,
        Facebook,
        Selvanex,
        PhoneNumber,
        EmailAddress,
        GooglePlayServices,
        IOS_GameCentre,
        FriendCode,
        Steam,
        Game,
        CampaignClicker_UID,
        DIF_UID,
    }
}

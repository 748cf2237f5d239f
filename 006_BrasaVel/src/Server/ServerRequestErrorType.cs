namespace BrasaVel.Server
{
    /// <summary>
    /// Outcome of one server request. Success is the default value and goes by several names,
    /// which the handlers test under each of them.
    /// </summary>
    public enum ServerRequestErrorType
    {
        NoError_EverythingIsGreat = 0,
        None = NoError_EverythingIsGreat,
        Success = NoError_EverythingIsGreat,
        SUCCESS = NoError_EverythingIsGreat,
        NoInternet,
        ServerTimeOut,
        Unassigned_None,
        PixID_Ghosted,
        PixID_NotFound,
        PixID_Conflict,
        FriendCode_NotFound,
        Facebook_RejectAToken,
    }
}

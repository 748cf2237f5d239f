using System;
using Spring.DataBinding.Data;

namespace Spring.Comms.Errors
{
    /// <summary>
    /// Heads the client puts on an ErrorDataPacket itself when no reply can come.
    /// </summary>
    public class CommsError
    {
        // Many callers compare the head with this text itself rather than with the constant.
        public const string NO_CONNECTION = "NOT CONNECTED TO INTERNET";
        public const string TIMEOUT = "TIMEOUT";
    }

    /// <summary>
    /// Heads the server answers a sub-account login with; each is its own name.
    /// </summary>
    public class LoginError
    {
        public const string FACEBOOK_NO_SUB_ACCOUNT = "FACEBOOK_NO_SUB_ACCOUNT";
        public const string FACEBOOK_PIX_ID_CONFLICT = "FACEBOOK_PIX_ID_CONFLICT";
        public const string FACEBOOK_PROVIDER_FAIL = "FACEBOOK_PROVIDER_FAIL";
        public const string GAME_NO_SUB_ACCOUNT = "GAME_NO_SUB_ACCOUNT";
        public const string GAME_PIX_ID_CONFLICT = "GAME_PIX_ID_CONFLICT";
        public const string GAME_PIX_ID_NOT_THERE = "GAME_PIX_ID_NOT_THERE";
        public const string GAME_PROVIDER_FAIL = "GAME_PROVIDER_FAIL";
        public const string GOOGLE_NO_SUB_ACCOUNT = "GOOGLE_NO_SUB_ACCOUNT";
        public const string GOOGLE_PIX_ID_CONFLICT = "GOOGLE_PIX_ID_CONFLICT";
        public const string GOOGLE_PROVIDER_FAIL = "GOOGLE_PROVIDER_FAIL";
        public const string PIX_ACCES_TOKEN_WRONG = "PIX_ACCES_TOKEN_WRONG";
        public const string PIX_NO_SUB_ACCOUNT = "PIX_NO_SUB_ACCOUNT";
    }

    /// <summary>
    /// Heads the server answers other requests with.
    /// </summary>
    public class RequestError
    {
        public const string PIX_ID_GHOSTED = "PIX_ID_GHOSTED";
    }

    /// <summary>
    /// Carries an ErrorDataPacket out of the transport; RequestManager hands EDP to the caller.
    /// </summary>
    public class ErrorDataPacketException : Exception
    {
        public ErrorDataPacket EDP;

        public ErrorDataPacketException(ErrorDataPacket inEDP)
            : base(inEDP.MsgHeadStacks.Count > 0 ? inEDP.MsgHeadStacks[0] : "")
        {
            EDP = inEDP;
        }

        /// <summary>
        /// A packet with this one head, as the client makes for TIMEOUT and NO_CONNECTION.
        /// </summary>
        public ErrorDataPacketException(string inHead)
            : this(new ErrorDataPacket { MsgHeadStacks = { inHead }, MsgBodyStacks = { inHead } })
        {
        }
    }
}

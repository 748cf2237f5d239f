namespace BrasaVel.PixBox.Messages
{
    /// <summary>
    /// Kinds of PixBox message. The sender and the receiver name a kind differently, so each
    /// sender name is an alias of the receiver name of the same message.
    /// </summary>
    public enum GenericPixBoxBaseMessageType
    {
        None,
        RequestAddToFriend,
        Friend = RequestAddToFriend,
        RemoveFriend,
        FrndRemove = RemoveFriend,
        MessageNameChanged,
        NameChange = MessageNameChanged,
        ClanJoinRequest,
        ClanRequest = ClanJoinRequest,
        ClanJoinResponse,
        ClanRoleUpdate,
        PartyInviteFromLeader,
        ClanInvite = PartyInviteFromLeader,
        MessageDELETECONSUMED,
    }

    /// <summary>
    /// The message kind as it travels in a PixPackage; a string no kind has reads as None.
    /// </summary>
    public static class MessageTypeStrings
    {
        static string[] TypeStrings = { "None", "Friend", "FrndRemove", "NameChange", "ClanRequest", "ClanJoinResponse", "ClanRoleUpdate", "ClanInvite", "DeleteConsumed" };

        public static string GetGenericPixBoxBaseMessageTypeToString(GenericPixBoxBaseMessageType messagetype)
        {
            return TypeStrings[(int)messagetype];
        }

        public static GenericPixBoxBaseMessageType GetStringToGenericPixBoxBaseMessageType(string messagetype)
        {
            for (int i = 0; i < TypeStrings.Length; i++)
            {
                if (TypeStrings[i] == messagetype)
                {
                    return (GenericPixBoxBaseMessageType)i;
                }
            }
            return GenericPixBoxBaseMessageType.None;
        }
    }
}

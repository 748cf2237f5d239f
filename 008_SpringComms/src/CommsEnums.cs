namespace Spring.Comms
{
    /// <summary>
    /// The kinds of account a player can hold. The files were renamed unevenly, so one kind often
    /// stands under several names: an alias has the value of the name before it, and the
    /// compiler's refusal of two case labels of one value keeps every switch's labels apart.
    /// The platforms stay below 13 and 24, the sizes of the arrays that UserData and its twin
    /// index by (int)SocialType; the games come after them.
    /// </summary>
    public enum SocialType
    {
        None = 0,
        NONE = None,
        Invalid = None,

        // SocialManagerMain.cs reads DoNotTryToResignInToThis[1] where its twin reads
        // [(int)SocialType.Facebook], and [7] for GooglePlayGames.
        Facebook = 1,
        FACEBOOK = Facebook,

        RMV = 2,

        // SocialSignIn stores the Game Center account as IOS_GameCentre, SocialManagerMain reads
        // it as GameCenter.
        GameCenter = 3,
        GAMECENTER = GameCenter,
        IOS_GameCentre = GameCenter,
        IOS = GameCenter,

        Steam = 4,
        STEAM = Steam,
        SteamWorks = Steam,

        GAMECIRCLE = 5,
        XBOXLIVE = 6,

        // SocialSignIn stores the Play Games account as GooglePlayServices, SocialManagerMain
        // reads it as GooglePlayGames. PIXBOX: SocialTypeForPlatformCheck.cs and its twin .2.cs
        // are one function, one testing PIXBOX, the other GOOGLEPLAYSERVICES.
        GooglePlayGames = 7,
        GOOGLEPLAYGAMES = GooglePlayGames,
        GooglePlayServices = GooglePlayGames,
        GOOGLEPLAYSERVICES = GooglePlayGames,
        GooglePlay = GooglePlayGames,
        PLAYSERVICES = GooglePlayGames,
        PIXBOX = GooglePlayGames,

        GOOGLEPLAYGAMESOFFLINE = 8,

        // The player's own server account ("PIX|"): stored under Selvanex, read and prefixed
        // under every name below. GetSocialTypeFromID answers Selvanex where DoRegisterAccount
        // tests PIX. SUBACCOUNT: both callers of GetOwnFriendCode first check that this account
        // exists, and no other account is ever stored under that name.
        Selvanex = 9,
        SELVANEX = Selvanex,
        Pix = Selvanex,
        PIX = Selvanex,
        ASTROPIX = Selvanex,
        Selvanex_Software = Selvanex,
        SelvanexDevelopment = Selvanex,
        LocalPlatform = Selvanex,
        Spring = Selvanex,
        PLAYER = Selvanex,
        Channel = Selvanex,
        SPRING_ACCOUNT = Selvanex,
        SocialUser = Selvanex,
        PixBox = Selvanex,
        SUBACCOUNT = Selvanex,

        TWITCH = 10,
        GOOGLE = 11,
        Desktop = 12,

        OpenID = 13,
        Ghost = 14,
        Game = 15,
        PhoneNumber = 16,
        EmailAddress = 17,

        // The player's own friend code: stored under PIXIDFRIENDCODE (FriendQueries.cs), read
        // under the other names.
        FriendCode = 18,
        PIXIDFRIENDCODE = FriendCode,
        Code = FriendCode,
        FRINED_CODE = FriendCode,
        FL_FRIENDCODE = FriendCode,

        Pix_FriendCode = 19,

        // The games: the aliases are pinned by the game names and themes that 004 shows for them.
        Vikings_UID = 20,
        FACEBOOK_LIKE = Vikings_UID,

        CampaignClicker_UID = 21,
        CampaignClicker = CampaignClicker_UID,
        AD_TO_GAME_ADSWHIRL_CAMPAIGNCLICKER = CampaignClicker_UID,

        DIF_UID = 22,
        Dif = DIF_UID,
        AD_TO_GAME_ADSWHIRL_DESERTISLAND = DIF_UID,

        // "Tiny Dice Dungeon"; TDDLK sets the TDD2 theme.
        TDD2_UID = 23,
        TDDLK = TDD2_UID,
        PLAY_TCGFLPREPACK = TDD2_UID,

        TLE_UID = 24,
        DDLegendOfEvil = TLE_UID,
        AD_TO_GAME_ADMOB_LEGENDOFEVIL = TLE_UID,

        // TDD3 sets the TDD1 theme.
        TDD1_UID = 25,
        TDD3 = TDD1_UID,

        // TDD4 sets the Prison Planet theme.
        PrisonPlanet_UID = 26,
        TDD4 = PrisonPlanet_UID,
        AD_TO_GAME_ADSWHIRL_FLPROPACK = PrisonPlanet_UID,

        PixoCities = 27,
        AD_TO_GAME_ADMOB_NYANCAT = PixoCities,

        DND_UID = 28,
        TinyDecksAndDungeons = DND_UID,
        AD_TO_GAME_ADMOB_FLIPFLOP = DND_UID,

        UHB_UID = 29,

        // The count, never an index.
        STTotal = 30,
        SIZE_OF_ENUM = STTotal
    }

    /// <summary>
    /// Party kinds. Real kinds run from 0 to AllParties - 1 (PixMessages.cs loops over them);
    /// PendingConnections saves the value as one byte.
    /// </summary>
    public enum PartyType
    {
        None = 0,
        UNKNOWN = None,

        // The friends list: added to under Friend/FRIENDS, looked up under FriendsList and
        // SelvanexDevelopment. Singles: PartyLists removes a friend without touching a clan
        // descriptor only for Singles, and the friends list has none.
        FriendsList = 1,
        Friends = FriendsList,
        FRIENDS = FriendsList,
        Friend = FriendsList,
        Singles = FriendsList,
        SelvanexDevelopment = FriendsList,

        // The guild names of EnumToStrings follow the games: Desert Island Fishing, Tiny Dice
        // Dungeon, Tiny Decks & Dungeons.
        DIF_Clan = 2,
        Type_FishingWorldGuild = DIF_Clan,
        TDD2_Clan = 3,
        Type_DungeonsAndDecksGuild = TDD2_Clan,
        DND_Clan = 4,
        Type_DecksAndDungeonGuild = DND_Clan,

        Clan = 5,
        CLAN = Clan,
        Clans = 6,

        // The count; also the "every party" default of LiveStats and its twin.
        AllParties = 7,
        SIZE_OF_ENUM = AllParties,
        PRIVATE = AllParties
    }

    /// <summary>
    /// A member's place in a party. PixMessages.cs compares roles by order (at least Officer,
    /// above Potential, up to Leader), and the role travels as this int (PartyManager.cs), so
    /// the order is the one below. PartyManager.2.cs maps the server's 0 and 1 by a switch of its
    /// own instead.
    /// </summary>
    public enum PartyUserRole
    {
        // ClanDescriptor.cs answers Pending for a stranger where its twin answers None, and the
        // failure paths use None where their twins use (PartyUserRole)0.
        None = 0,
        NOT_ASSIGNED = None,
        Pending = None,
        Potential = None,

        Member = 1,

        // A demoted captain becomes an Officer (PartyManager.cs).
        Admin = 2,
        ADMIN = Admin,
        Officer = Admin,

        // The party's creator is its Captain.
        Leader = 3,
        LEADER = Leader,
        Captain = Leader
    }
}

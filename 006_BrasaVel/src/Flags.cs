/*
 * Holds process-wide static switches: DebugFlags keeps debug and feature toggles with fixed
 * starting values, while Flags keeps two runtime state bits that start false and are not set in
 * this file.
 */
using Spring.Comms;
using System;
using BrasaVel.ServerQuery;
using BrasaVel.ServerQuery.Party;
using BrasaVel.Server;
using TRC_Helper;
using TRC_Helper.MessageRenderer;
using BrasaVel.ServerQuery.SubAccounts;
using BrasaVel.Friends;
using Spring.DataBinding.Data;

namespace BrasaVel {
    public class DebugFlags
    {
        /// <summary>
        /// Only this switch and Temp_HasFriendListLimit start true.
        /// </summary>
        internal static bool UseWindowsDebugUsers = true;
        internal static bool AutoAddSocials = false;
        internal static bool SendMessageToSelfOnNameChange = false;
        public static bool SkipServer = false;
        public static bool GenerateNewFontSets = false;
        public static bool Temp_HasFriendListLimit = true;
        public static bool UsingFBfriendslist = false;
    }

    public class Flags
    {
        public static bool isSteamInitialized;
        internal static bool ScribPartiesNow;
    }
}

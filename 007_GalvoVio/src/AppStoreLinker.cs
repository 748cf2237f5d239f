using System;
using System.Diagnostics;

namespace GalvoVio
{
    /// <summary>
    /// Opens a game's store or web page. The addresses are the game's to give: LinkAddresses holds
    /// one per ExternalLinks value and starts empty, and an empty one is only logged.
    /// </summary>
    public class AppStoreLinker
    {
        public static string[] LinkAddresses = new string[(int)ExternalLinks.None];

        /// <summary>
        /// Opens the link with the system's handler. Desktop has no store app, so InNativeApp only
        /// shows in the log.
        /// </summary>
        public static void OpenAppStore(ExternalLinks link, bool InNativeApp)
        {
            string address = link < ExternalLinks.None ? LinkAddresses[(int)link] : null;
            Utils.Logger.Print("AppStoreLinker:: " + link + " (native app " + InNativeApp + "): " + address);
            if (string.IsNullOrEmpty(address))
            {
                return;
            }
            try
            {
                Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
            }
            catch (Exception e)
            {
                Utils.Logger.Print("AppStoreLinker:: cannot open " + address + ": " + e.Message);
            }
        }
    }
}

// Stand-in for the Steam client as 006's SteamManager reaches it: Steam is not running, so Remote
// Play is never active.
namespace BrasaVel.Steam
{
    public class SteamManager
    {
        public bool GetSteamRemotePlayActive()
        {
            return false;
        }
    }
}

/*
 * Pairs a display name with a pix UID; the constructor takes the name first.
 */
namespace BrasaVel.ServerQuery.userNames
{
    class PlayerDisplayName
    {
        public string PlayerPIXUID;
        public string DisplayName;

        public PlayerDisplayName(string NewName,string PIXID)
        {
            this.PlayerPIXUID = PIXID;
            this.DisplayName = NewName;
        }
    }
}

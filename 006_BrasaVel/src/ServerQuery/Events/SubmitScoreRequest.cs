/*
 * Carries one event score and its owner's details for submission.
 */
namespace BrasaVel.ServerQuery.Events
{
    class SubmitScoreRequest
    {
        public string PIXID;
        public string ClanID;
        public int Score;
        public string EventUID;
        public string UserName;
    }
}

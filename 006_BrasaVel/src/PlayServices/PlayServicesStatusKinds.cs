namespace BrasaVel.PlayServices
{
    /// <summary>
    /// Last known states of the Play Games calls, polled from PlayServicesManager.
    /// </summary>
    enum SignInStatusKind
    {
        SIGNING_IN,
        SIGN_IN_SUCCEEDED,
        SIGN_IN_FAILED,
    }

    enum ShowAchievementsStatusKind
    {
    }

    enum ShowLeaderboardsStatusKind
    {
    }

    enum SubmittingScoreStatusKind
    {
        SUBMITTING_SCORE_SUCCEEDED,
    }

    enum SubmittingScoreChainedStatusKind
    {
    }

    enum SubmittingAchievementStatusKind
    {
    }

    enum SubmittingAchievementChainedStatusKind
    {
    }
}

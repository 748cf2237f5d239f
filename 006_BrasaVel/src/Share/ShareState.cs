namespace BrasaVel.Share
{
    /// <summary>
    /// Steps of a screenshot share.
    /// </summary>
    public enum ShareState
    {
        None,
        WaitingToDoSCreenShotGrab,
        WaitingForScreenShotToCompleteBeforeShare,
    }

    /// <summary>
    /// Where a share goes; the system's own share dialogue.
    /// </summary>
    public enum ShareTarget
    {
        Generic,
    }
}

namespace BrasaVel.ScreenGrab
{
    /// <summary>
    /// Steps of one capture. None is the default, which the never-initialised status starts at.
    /// </summary>
    public enum ScreenShotState
    {
        None,
        TakingShot,
        ShotTaken,
    }
}

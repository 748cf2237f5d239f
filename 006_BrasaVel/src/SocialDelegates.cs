namespace BrasaVel {
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class SocialDelegates
    {
    }
}

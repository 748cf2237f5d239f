namespace BrasaVel.Facebook
{
    /// <summary>
    /// Which graph request the Facebook manager is waiting on.
    /// </summary>
    public enum RequestMode
    {
        NONE,
        USERINFO,
        FRIENDS,
    }
}
